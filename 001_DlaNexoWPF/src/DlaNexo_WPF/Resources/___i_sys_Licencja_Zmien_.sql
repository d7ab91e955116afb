IF OBJECT_ID(N'dbo.___i_sys_Licencja_Zmien', N'P') IS NULL
EXEC (N'CREATE PROCEDURE dbo.___i_sys_Licencja_Zmien
    @NIP NVARCHAR(20),
    @Program NVARCHAR(200),
    @Wersja NVARCHAR(50),
    @CzyDemo BIT,
    @Licencja NVARCHAR(MAX),
    @DataWaznosci DATETIME,
    @IleStanowisk INT,
    @NrLicencji NVARCHAR(100),
    @Dystrybutor NVARCHAR(1000),
    @WersjaGeneratora INT
AS
BEGIN
    SET NOCOUNT ON;
    IF EXISTS (SELECT 1 FROM dbo.___i_sys_Licencje WHERE NIP = @NIP AND Program = @Program)
        UPDATE dbo.___i_sys_Licencje
        SET Wersja = @Wersja, CzyDemo = @CzyDemo, Licencja = @Licencja, DataWaznosci = @DataWaznosci,
            IleStanowisk = @IleStanowisk, NrLicencji = @NrLicencji, Dystrybutor = @Dystrybutor,
            WersjaGeneratora = @WersjaGeneratora, DataLicencji = GETDATE()
        WHERE NIP = @NIP AND Program = @Program;
    ELSE
        INSERT INTO dbo.___i_sys_Licencje (NIP, Program, Wersja, CzyDemo, Licencja, DataWaznosci, IleStanowisk, NrLicencji, Dystrybutor, WersjaGeneratora)
        VALUES (@NIP, @Program, @Wersja, @CzyDemo, @Licencja, @DataWaznosci, @IleStanowisk, @NrLicencji, @Dystrybutor, @WersjaGeneratora);
END');
