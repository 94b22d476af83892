-- Local database schema at version 1.0.19 (the version row is written by MemoryDatabase).
-- Batches end with GO; text columns compare without regard to case, as SQL Server Compact does.
CREATE TABLE tblDatabaseInfo (
    DatabaseID UNIQUEIDENTIFIER NOT NULL,
    VerMajor INT NOT NULL,
    VerMinor INT NOT NULL,
    VerBuild INT NOT NULL,
    ApplyDate DATETIME NOT NULL)
GO
CREATE TABLE tblAppSettings (
    ID BIGINT IDENTITY NOT NULL PRIMARY KEY,
    Name NVARCHAR(255) COLLATE NOCASE NOT NULL,
    Value NVARCHAR(255) COLLATE NOCASE NOT NULL)
GO
CREATE TABLE tblCountries (
    ID BIGINT IDENTITY NOT NULL PRIMARY KEY,
    Name NVARCHAR(255) COLLATE NOCASE,
    Abbreviation NVARCHAR(255) COLLATE NOCASE)
GO
CREATE TABLE tblAuthorities (
    ID BIGINT IDENTITY NOT NULL PRIMARY KEY,
    Name NVARCHAR(255) COLLATE NOCASE,
    Abbreviation NVARCHAR(255) COLLATE NOCASE,
    CountryID BIGINT NULL,
    DefaultScratch BIT,
    DefaultAge NVARCHAR(255) COLLATE NOCASE,
    WeapRatings NVARCHAR(255) COLLATE NOCASE,
    RefRatings NVARCHAR(255) COLLATE NOCASE,
    SeasonEndMonth INT,
    SeasonEndDay INT,
    UseFIERules BIT,
    ShowFred BIT)
GO
CREATE TABLE tblDivisions (
    ID BIGINT IDENTITY NOT NULL PRIMARY KEY,
    Name NVARCHAR(255) COLLATE NOCASE,
    Abbreviation NVARCHAR(255) COLLATE NOCASE,
    AuthorityID BIGINT NULL)
GO
CREATE TABLE tblStdPointLists (
    ID BIGINT IDENTITY NOT NULL PRIMARY KEY,
    Name NVARCHAR(255) COLLATE NOCASE,
    Abbreviation NVARCHAR(255) COLLATE NOCASE,
    AuthorityID BIGINT NULL)
GO
CREATE TABLE tblAgeLimits (
    ID BIGINT IDENTITY NOT NULL PRIMARY KEY,
    Name NVARCHAR(255) COLLATE NOCASE,
    ShortName NVARCHAR(255) COLLATE NOCASE,
    Abbreviation NVARCHAR(255) COLLATE NOCASE,
    MinYearAdj INT,
    MaxYearAdj INT,
    EndMonth INT,
    EndDay INT,
    SeasonStartMonth INT,
    ScoreSheet NVARCHAR(255) COLLATE NOCASE,
    AuthorityID BIGINT NULL)
GO
CREATE TABLE tblClubs (
    ID BIGINT IDENTITY NOT NULL PRIMARY KEY,
    Name NVARCHAR(255) COLLATE NOCASE,
    Abbreviation NVARCHAR(255) COLLATE NOCASE,
    Location NVARCHAR(255) COLLATE NOCASE,
    MemberNum NVARCHAR(255) COLLATE NOCASE,
    CountryID BIGINT NULL,
    DivisionID BIGINT NULL,
    FredID INT,
    DuplicateOfID BIGINT NULL)
GO
CREATE TABLE tblPeople (
    ID BIGINT IDENTITY NOT NULL PRIMARY KEY,
    LastName NVARCHAR(255) COLLATE NOCASE,
    FirstName NVARCHAR(255) COLLATE NOCASE,
    MiddleName NVARCHAR(255) COLLATE NOCASE,
    Suffix NVARCHAR(255) COLLATE NOCASE,
    Nickname NVARCHAR(255) COLLATE NOCASE,
    IsMale BIT,
    IsLeftHanded BIT,
    BirthDate DATETIME NULL,
    IsBDVerified BIT,
    FredID INT,
    Club1ID BIGINT NULL,
    Club2ID BIGINT NULL,
    CountryID BIGINT NULL,
    DivisionID BIGINT NULL,
    Region INT,
    FIEID BIGINT,
    ODFID NVARCHAR(255) COLLATE NOCASE,
    Photo NVARCHAR(512) COLLATE NOCASE,
    RefExpires DATETIME NULL,
    IWASClass NVARCHAR(255) COLLATE NOCASE NOT NULL DEFAULT 'None',
    TrueCountry NVARCHAR(255) COLLATE NOCASE,
    DuplicateOfID BIGINT NULL)
GO
CREATE TABLE tblWeaponRatings (
    PersonID BIGINT NOT NULL,
    Weapon NVARCHAR(255) COLLATE NOCASE,
    Year INT,
    Rank INT,
    StrVal NVARCHAR(255) COLLATE NOCASE,
    AuthorityID BIGINT NULL)
GO
CREATE TABLE tblRefRatings (
    PersonID BIGINT NOT NULL,
    Weapon NVARCHAR(255) COLLATE NOCASE,
    Year INT,
    Rank INT,
    StrVal NVARCHAR(255) COLLATE NOCASE,
    AuthorityID BIGINT NULL)
GO
CREATE TABLE tblMemberships (
    PersonID BIGINT NOT NULL,
    MemberNum NVARCHAR(255) COLLATE NOCASE,
    ExpirationDate DATETIME NULL,
    AuthorityID BIGINT NULL,
    CanFenceLocal BIT NOT NULL DEFAULT(0),
    CanFenceRegional BIT NOT NULL DEFAULT(0))
GO
CREATE INDEX IX_People_LastName ON tblPeople (LastName)
GO
CREATE INDEX IX_WeaponRatings_PersonID ON tblWeaponRatings (PersonID)
GO
CREATE INDEX IX_RefRatings_PersonID ON tblRefRatings (PersonID)
GO
CREATE INDEX IX_Memberships_PersonID ON tblMemberships (PersonID)
GO
