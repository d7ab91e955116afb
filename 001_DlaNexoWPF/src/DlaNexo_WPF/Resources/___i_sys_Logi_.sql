IF OBJECT_ID(N'dbo.___i_sys_Logi', N'U') IS NULL
CREATE TABLE dbo.___i_sys_Logi
(
    Id INT IDENTITY(1, 1) NOT NULL PRIMARY KEY,
    Data DATETIME NOT NULL DEFAULT (GETDATE()),
    NazwaAplikacji NVARCHAR(200) NOT NULL,
    IdUzytkownika INT NULL,
    Tresc NVARCHAR(MAX) NULL
);
