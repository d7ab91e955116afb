IF OBJECT_ID(N'dbo.___i_sys_Parametry', N'U') IS NULL
CREATE TABLE dbo.___i_sys_Parametry
(
    Id INT IDENTITY(1, 1) NOT NULL PRIMARY KEY,
    NazwaAplikacji NVARCHAR(200) NOT NULL,
    IdUzytkownika INT NOT NULL,
    Nazwa NVARCHAR(200) NOT NULL,
    Wartosc NVARCHAR(MAX) NULL
);
