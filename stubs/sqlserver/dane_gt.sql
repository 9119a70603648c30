-- Stand-in data for the host ERP's company databases, which SolveBex only reads. The SQL Server
-- stand-in (serwer_sql.py --script dane_gt.sql) runs it at start; batches are split on GO.
-- GT_Firma carries the extended property inspdm='true' (a company database); GT_Archiwum does not.
-- uz_Haslo holds the password as the InsERT.Dodatki stand-in encodes it: Kowalski Jan 'Tajne#1',
-- Nowak Anna no password, Wiśniewska Katarzyna 'Kasia2026' (inactive).
CREATE DATABASE GT_Firma
GO
USE GT_Firma
GO
EXEC sp_addextendedproperty N'inspdm', N'true'
GO
CREATE TABLE dbo.adr__Ewid (adr_Id int IDENTITY(1,1) PRIMARY KEY, adr_TypAdresu int, adr_Nazwa nvarchar(50),
  adr_NazwaPelna nvarchar(255), adr_NIP nvarchar(20));
INSERT INTO dbo.adr__Ewid (adr_TypAdresu, adr_Nazwa, adr_NazwaPelna, adr_NIP)
  VALUES (1, N'Hurtownia', N'Hurtownia Kontrahenta S.A.', N'111-222-33-44');
INSERT INTO dbo.adr__Ewid (adr_TypAdresu, adr_Nazwa, adr_NazwaPelna, adr_NIP)
  VALUES (8, N'Bex', N'Przedsiębiorstwo Handlowe Bex Sp. z o.o.', N'525-123-45-67')
GO
CREATE TABLE dbo.pd_Uzytkownik (uz_Id int PRIMARY KEY, uz_Nazwisko nvarchar(50), uz_Imie nvarchar(50),
  uz_Haslo nvarchar(100), uz_Status int);
INSERT INTO dbo.pd_Uzytkownik VALUES (1, N'Kowalski', N'Jan', N'1C3B7B7E4A0518D828DA93C43EA4B5C77F422B5E001F6B845016EA1310B0D38E', 1);
INSERT INTO dbo.pd_Uzytkownik VALUES (2, N'Nowak', N'Anna', N'', 1);
INSERT INTO dbo.pd_Uzytkownik VALUES (3, N'Wiśniewska', N'Katarzyna', N'22FE27A86243BEE11DBB6B7D02BB47059BA125A9B66E0CCE4497D9B58893EC34', 0)
GO
CREATE DATABASE GT_Archiwum
GO
USE GT_Archiwum
GO
CREATE TABLE dbo.pd_Uzytkownik (uz_Id int PRIMARY KEY, uz_Nazwisko nvarchar(50), uz_Imie nvarchar(50),
  uz_Haslo nvarchar(100), uz_Status int)
