IF OBJECT_ID(N'dbo.[__i-sys_Pobierz_Parametr]', N'P') IS NULL
EXEC (N'CREATE PROCEDURE dbo.[__i-sys_Pobierz_Parametr]
    @nazwa_app NVARCHAR(200),
    @nazwa_profilu NVARCHAR(200),
    @id_usera INT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT Wartosc FROM dbo.___i_sys_Parametry
    WHERE NazwaAplikacji = @nazwa_app AND Nazwa = @nazwa_profilu AND IdUzytkownika = @id_usera;
END');
