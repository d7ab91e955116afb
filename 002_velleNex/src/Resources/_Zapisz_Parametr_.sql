IF OBJECT_ID(N'dbo.[__i-sys_Zapisz_Parametr]', N'P') IS NULL
EXEC (N'CREATE PROCEDURE dbo.[__i-sys_Zapisz_Parametr]
    @nazwa_app NVARCHAR(200),
    @nazwa_profilu NVARCHAR(200),
    @id_usera INT,
    @wartosc NVARCHAR(MAX)
AS
BEGIN
    SET NOCOUNT ON;
    IF EXISTS (SELECT 1 FROM dbo.___i_sys_Parametry WHERE NazwaAplikacji = @nazwa_app AND Nazwa = @nazwa_profilu AND IdUzytkownika = @id_usera)
        UPDATE dbo.___i_sys_Parametry SET Wartosc = @wartosc
        WHERE NazwaAplikacji = @nazwa_app AND Nazwa = @nazwa_profilu AND IdUzytkownika = @id_usera;
    ELSE
        INSERT INTO dbo.___i_sys_Parametry (NazwaAplikacji, IdUzytkownika, Nazwa, Wartosc)
        VALUES (@nazwa_app, @id_usera, @nazwa_profilu, @wartosc);
END');
