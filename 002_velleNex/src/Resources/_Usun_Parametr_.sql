IF OBJECT_ID(N'dbo.[__welrobex_Usun_Parametr]', N'P') IS NULL
EXEC (N'CREATE PROCEDURE dbo.[__welrobex_Usun_Parametr]
    @nazwa_app NVARCHAR(200),
    @nazwa_profilu NVARCHAR(200),
    @id_usera INT
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM dbo.___i_sys_Parametry
    WHERE NazwaAplikacji = @nazwa_app AND Nazwa = @nazwa_profilu AND IdUzytkownika = @id_usera;
END');
