IF OBJECT_ID(N'dbo.___i_sys_Licencje', N'U') IS NULL
CREATE TABLE dbo.___i_sys_Licencje
(
    Id INT IDENTITY(1, 1) NOT NULL PRIMARY KEY,
    NIP NVARCHAR(20) NOT NULL,
    Program NVARCHAR(200) NOT NULL,
    Wersja NVARCHAR(50) NOT NULL,
    CzyDemo BIT NOT NULL,
    Licencja NVARCHAR(MAX) NOT NULL,
    DataWaznosci DATETIME NOT NULL,
    IleStanowisk INT NOT NULL,
    NrLicencji NVARCHAR(100) NULL,
    Dystrybutor NVARCHAR(1000) NULL,
    WersjaGeneratora INT NOT NULL,
    DataLicencji DATETIME NOT NULL DEFAULT (GETDATE())
);
