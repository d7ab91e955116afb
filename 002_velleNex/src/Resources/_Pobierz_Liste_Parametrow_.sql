IF OBJECT_ID(N'dbo.[__welrobex_Pobierz_Liste_Parametow]', N'P') IS NULL
EXEC (N'CREATE PROCEDURE dbo.[__welrobex_Pobierz_Liste_Parametow]
    @nazwa_app NVARCHAR(200),
    @id_usera INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT Nazwa FROM dbo.___i_sys_Parametry
    WHERE NazwaAplikacji = @nazwa_app AND IdUzytkownika = @id_usera
    ORDER BY Nazwa;
END');
