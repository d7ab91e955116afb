IF OBJECT_ID(N'dbo.___i_sys_Licencja_Daj', N'P') IS NULL
EXEC (N'CREATE PROCEDURE dbo.___i_sys_Licencja_Daj
    @NIP NVARCHAR(20),
    @Program NVARCHAR(200)
AS
BEGIN
    SET NOCOUNT ON;
    SELECT TOP 1 NIP, Program, Wersja, CzyDemo, Licencja, DataWaznosci, IleStanowisk, NrLicencji, Dystrybutor, DataLicencji
    FROM dbo.___i_sys_Licencje
    WHERE NIP = @NIP AND Program = @Program
    ORDER BY DataWaznosci DESC;
END');
