-- Schemat licencji SolveBex: tabela licencji i procedury, które czyta i wywołuje klasa Licencja.
-- Instalacja: Instalator.InstallSQLScript; części rozdziela wiersz ze znacznikiem GO i dwoma myślnikami.
CREATE TABLE [dbo].[__i-sys_Licencje] (
  id_licencji int IDENTITY(1,1) PRIMARY KEY,
  Program nvarchar(100) NOT NULL,
  Wersja nvarchar(50) NOT NULL,
  NrLicencji nvarchar(100) NULL,
  Licencja nvarchar(4000) NULL,
  Uzytkownicy nvarchar(4000) NULL,
  CzyDemo bit NOT NULL,
  DataWaznosci datetime NULL,
  DataGenerowania datetime NULL,
  IleStanowisk int NOT NULL,
  ver int NOT NULL,
  Dystrybutor nvarchar(255) NULL
)
GO--
CREATE PROCEDURE [dbo].[__i-sys_Licencja_Daj]
  @Program nvarchar(100),
  @Wersja nvarchar(50),
  @Licencja varchar(4000) OUTPUT
AS
  SELECT TOP 1 @Licencja = Licencja FROM [dbo].[__i-sys_Licencje]
  WHERE Program = @Program AND Wersja = @Wersja ORDER BY id_licencji DESC
GO--
CREATE PROCEDURE [dbo].[__i-sys_Licencja_Zmien]
  @Program nvarchar(100),
  @Wersja nvarchar(50),
  @CzyDemo bit,
  @Licencja nvarchar(4000),
  @NrLicencji nvarchar(100),
  @DataWaznosci datetime,
  @DataGenerowania datetime = NULL,
  @IleStanowisk int,
  @Uzytkownicy nvarchar(4000) = NULL,
  @Dystrybutor nvarchar(255),
  @ver int
AS
  INSERT INTO [dbo].[__i-sys_Licencje] (Program, Wersja, NrLicencji, Licencja, Uzytkownicy, CzyDemo,
    DataWaznosci, DataGenerowania, IleStanowisk, ver, Dystrybutor)
  VALUES (@Program, @Wersja, @NrLicencji, @Licencja, @Uzytkownicy, @CzyDemo,
    @DataWaznosci, @DataGenerowania, @IleStanowisk, @ver, @Dystrybutor)
