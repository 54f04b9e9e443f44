-- The rhino database at version 1.6, from which the build lays rhino.mdb beside MelleNo.exe.
-- It is kept as a SQLite file, opened through the Access stand-in in stubs/OleDb: the declared types
-- are the ones it hands back as Jet's (INTEGER keys and INT Int32, SMALLINT Int16, SINGLE float,
-- DOUBLE double, YESNO bool, DATETIME DateTime, TEXT/MEMO string). Text compares without case, as Jet.
PRAGMA foreign_keys = ON;

CREATE TABLE tblVersion (VersionID INTEGER PRIMARY KEY AUTOINCREMENT, Version TEXT(255) COLLATE NOCASE);

CREATE TABLE tblReserve (
  ReserveID INTEGER PRIMARY KEY AUTOINCREMENT, ReserveName TEXT(255) COLLATE NOCASE,
  Password TEXT(255) COLLATE NOCASE, ReportingOfficer TEXT(255) COLLATE NOCASE,
  ContactPerson TEXT(255) COLLATE NOCASE, ContactPhone TEXT(50) COLLATE NOCASE, ContactEmail TEXT(255) COLLATE NOCASE,
  EcologicalCarryingCapacity TEXT(120) COLLATE NOCASE, EcologicalCarryingCapacityRW TEXT(120) COLLATE NOCASE);

CREATE TABLE tblSection (
  SectionID INTEGER PRIMARY KEY AUTOINCREMENT, ReserveID INT, SectionName TEXT(255) COLLATE NOCASE,
  Size_Ha INT, AreaNotAvailable INT, ResponsiblePerson TEXT(255) COLLATE NOCASE);

CREATE TABLE tblRhino (
  RhinoID INTEGER PRIMARY KEY AUTOINCREMENT, RhinoName TEXT(255) COLLATE NOCASE, RhinoType TEXT(50) COLLATE NOCASE,
  Sex TEXT(10) COLLATE NOCASE, SectionID INT, MothersID INT, SireID INT, CalfName TEXT(255) COLLATE NOCASE,
  Area TEXT(255) COLLATE NOCASE, DateOfBirth DATETIME, InPopulation YESNO NOT NULL DEFAULT 0,
  AtMothersFoot YESNO NOT NULL DEFAULT 0, Clean YESNO NOT NULL DEFAULT 0, SystemRhino YESNO NOT NULL DEFAULT 0,
  IgnoreInPopEstimate YESNO NOT NULL DEFAULT 0, DisplayOnPopulationReport YESNO NOT NULL DEFAULT 0,
  ExitAtDeath YESNO NOT NULL DEFAULT 0, Notes MEMO COLLATE NOCASE,
  NotchNumber SMALLINT, NotchDate DATETIME, NotchDDS DOUBLE, NotchDDE DOUBLE, NotchArea TEXT(255) COLLATE NOCASE,
  TransmitterFreq TEXT(50) COLLATE NOCASE, AntTransponder TEXT(50) COLLATE NOCASE,
  PosTransponder TEXT(50) COLLATE NOCASE, NeckTransponder TEXT(50) COLLATE NOCASE,
  IntroductionDate DATETIME, IntroductionDDS DOUBLE, IntroductionDDE DOUBLE, IntroductionArea TEXT(255) COLLATE NOCASE,
  SourcePopulation TEXT(255) COLLATE NOCASE, BodyCondition TEXT(255) COLLATE NOCASE,
  CaptureDate DATETIME, CaptureDDS DOUBLE, CaptureDDE DOUBLE, CaptureArea TEXT(255) COLLATE NOCASE,
  Destination TEXT(255) COLLATE NOCASE, SuccessfullTranslocation YESNO NOT NULL DEFAULT 0, CaptureComments MEMO COLLATE NOCASE,
  DateCarcassFound DATETIME, TimeSinceDeath TEXT(50) COLLATE NOCASE, DateOfDeath DATETIME,
  MortalityDDS DOUBLE, MortalityDDE DOUBLE, MortalityArea TEXT(255) COLLATE NOCASE, CauseOfDeath TEXT(255) COLLATE NOCASE,
  HowCarcassFound TEXT(255) COLLATE NOCASE, PMConducted YESNO NOT NULL DEFAULT 0, PresumedDead YESNO NOT NULL DEFAULT 0,
  MortalityNotes MEMO COLLATE NOCASE, AgeAtDeathGoddard TEXT(50) COLLATE NOCASE, AgeAtDeathHitchins TEXT(50) COLLATE NOCASE,
  SkullCollected YESNO NOT NULL DEFAULT 0, SkullWhyNot TEXT(255) COLLATE NOCASE,
  SkullDestination TEXT(255) COLLATE NOCASE, SkullTag TEXT(50) COLLATE NOCASE,
  HornsCollected YESNO NOT NULL DEFAULT 0, HornsWhyNot TEXT(255) COLLATE NOCASE,
  AntHornDestination TEXT(255) COLLATE NOCASE, AntHornTagNo TEXT(50) COLLATE NOCASE, AntHornMass TEXT(50) COLLATE NOCASE,
  AntHornLength TEXT(50) COLLATE NOCASE, AntHornBasalCircum TEXT(50) COLLATE NOCASE,
  PosHornDestination TEXT(255) COLLATE NOCASE, PosHornTagNo TEXT(50) COLLATE NOCASE, PosHornMass TEXT(50) COLLATE NOCASE,
  PosHornLength TEXT(50) COLLATE NOCASE, PosHornBasalCircum TEXT(50) COLLATE NOCASE,
  Ownership TEXT(255) COLLATE NOCASE, DateOwnershipConferred DATETIME, EarthRangerID TEXT(50) COLLATE NOCASE);

CREATE TABLE tblSighting (
  SightingID INTEGER PRIMARY KEY AUTOINCREMENT, SightingDate DATETIME, SightingDDS SINGLE, SightingDDE SINGLE,
  SightingLocation TEXT(255) COLLATE NOCASE, SightingGroupSize SMALLINT,
  SightingSource TEXT(255) COLLATE NOCASE, SightingComment MEMO COLLATE NOCASE);

CREATE TABLE tblRhinoSighting (
  RhinoSightingID INTEGER PRIMARY KEY AUTOINCREMENT, SightingID INT, RhinoID INT,
  Sex TEXT(10) COLLATE NOCASE, Age TEXT(5) COLLATE NOCASE, ConditionScore TEXT(7) COLLATE NOCASE);

CREATE TABLE tblGeneticSample (
  GeneticSampleID INTEGER PRIMARY KEY AUTOINCREMENT, RhinoID INT, UniqueSampleNumber TEXT(50) COLLATE NOCASE,
  SampleDate DATETIME, SampleSource TEXT(255) COLLATE NOCASE);

CREATE TABLE tblImmobilisation (
  ImmobilisationID INTEGER PRIMARY KEY AUTOINCREMENT, RhinoID INT, ImmobilisationDate DATETIME,
  ImmobilisationDDS DOUBLE, ImmobilisationDDE DOUBLE, VGLSampleNo TEXT(50) COLLATE NOCASE,
  UniqueSampleCode TEXT(50) COLLATE NOCASE, AntTransponder TEXT(50) COLLATE NOCASE,
  PostTransponder TEXT(50) COLLATE NOCASE, NeckTransponder TEXT(50) COLLATE NOCASE,
  DehornAntLength TEXT(50) COLLATE NOCASE, DehornAntMass TEXT(50) COLLATE NOCASE,
  DehornAntBasalCircum TEXT(50) COLLATE NOCASE, DehornAntTag TEXT(50) COLLATE NOCASE,
  DehornPostLength TEXT(50) COLLATE NOCASE, DehornPostMass TEXT(50) COLLATE NOCASE,
  DehornPostBasalCircum TEXT(50) COLLATE NOCASE, DehornPostTag TEXT(50) COLLATE NOCASE,
  DehornDestination TEXT(255) COLLATE NOCASE, RhinoAntLength TEXT(50) COLLATE NOCASE,
  RhinoAntBasalCircum TEXT(50) COLLATE NOCASE, RhinoPostLength TEXT(50) COLLATE NOCASE,
  RhinoPostBasalCircum TEXT(50) COLLATE NOCASE, TransDateOn DATETIME, TransDateOff DATETIME,
  TransType TEXT(50) COLLATE NOCASE, TransFreq TEXT(50) COLLATE NOCASE, ImmobilisationNotes MEMO COLLATE NOCASE,
  Cost TEXT(50) COLLATE NOCASE);

CREATE TABLE tblImmobilisationType (
  ImmobilisationTypeID INTEGER PRIMARY KEY AUTOINCREMENT, ImmobilisationTypeName TEXT(80) COLLATE NOCASE);

CREATE TABLE tblImmobilisationAction (
  ImmobilisationActionID INTEGER PRIMARY KEY AUTOINCREMENT, ImmobilisationID INT, ImmobilisationTypeID INT,
  CONSTRAINT "FK_ImmobilisationType" FOREIGN KEY (ImmobilisationTypeID) REFERENCES tblImmobilisationType (ImmobilisationTypeID)
    ON UPDATE CASCADE ON DELETE CASCADE,
  CONSTRAINT "FK_Immobilisation" FOREIGN KEY (ImmobilisationID) REFERENCES tblImmobilisation (ImmobilisationID)
    ON UPDATE CASCADE ON DELETE CASCADE);

-- Saved queries. A column Tbl.Col after "a JOIN (b JOIN c ON ..) ON .." is named outright, as the
-- stand-in does for CREATE PROCEDURE: SQLite would name it "Col:1" where Jet names it "Col".
CREATE VIEW qryRhinoNames AS SELECT tblRhino.*, tblSection.SectionName, tblSection.ReserveID
  FROM tblRhino LEFT JOIN tblSection ON tblRhino.SectionID = tblSection.SectionID ORDER BY tblRhino.RhinoName;
CREATE VIEW qryRhinosInReserve AS SELECT tblRhino.*, tblSection.SectionName, tblSection.ReserveID
  FROM tblRhino INNER JOIN tblSection ON tblRhino.SectionID = tblSection.SectionID ORDER BY tblRhino.RhinoName;
CREATE VIEW qryFullRhinoReserve AS SELECT tblRhino.*, tblSection.SectionName, tblSection.ReserveID
  FROM tblRhino INNER JOIN tblSection ON tblRhino.SectionID = tblSection.SectionID;
CREATE VIEW qryRhinoBREPReport AS SELECT tblRhino.*, tblSection.SectionName, tblSection.ReserveID
  FROM tblRhino INNER JOIN tblSection ON tblRhino.SectionID = tblSection.SectionID WHERE tblRhino.SystemRhino = 0;
CREATE VIEW qryFemales AS SELECT tblRhino.RhinoID AS RhinoID, tblRhino.RhinoName AS RhinoName, tblReserve.ReserveID AS ReserveID, tblRhino.RhinoType AS RhinoType
  FROM tblReserve INNER JOIN (tblSection INNER JOIN tblRhino ON tblSection.SectionID = tblRhino.SectionID) ON tblReserve.ReserveID = tblSection.ReserveID
  WHERE tblRhino.Sex = 'Female' ORDER BY tblRhino.RhinoName;
CREATE VIEW qryMales AS SELECT tblRhino.RhinoID AS RhinoID, tblRhino.RhinoName AS RhinoName, tblReserve.ReserveID AS ReserveID, tblRhino.RhinoType AS RhinoType
  FROM tblReserve INNER JOIN (tblSection INNER JOIN tblRhino ON tblSection.SectionID = tblRhino.SectionID) ON tblReserve.ReserveID = tblSection.ReserveID
  WHERE tblRhino.Sex = 'Male' ORDER BY tblRhino.RhinoName;
CREATE VIEW qrySection AS SELECT * FROM tblSection ORDER BY SectionName;
CREATE VIEW qryArea AS SELECT ReserveID, CAST(Sum(Size_Ha) AS DOUBLE) AS TotalSize,
  CAST(Sum(AreaNotAvailable) AS DOUBLE) AS TotalNotAvailable FROM tblSection GROUP BY ReserveID;
CREATE VIEW qryRhinoInPop AS SELECT RhinoID, RhinoName, RhinoType, Sex, SystemRhino, DateOfBirth, CaptureDate, DateOfDeath
  FROM tblRhino;
CREATE VIEW qryRhinoSighting AS SELECT tblSighting.*, tblRhinoSighting.RhinoSightingID, tblRhinoSighting.RhinoID,
  tblRhinoSighting.Sex, tblRhinoSighting.Age, tblRhinoSighting.ConditionScore
  FROM tblSighting INNER JOIN tblRhinoSighting ON tblSighting.SightingID = tblRhinoSighting.SightingID;
CREATE VIEW qryRhinoSightingName AS SELECT tblRhinoSighting.*, tblRhino.RhinoName
  FROM tblRhinoSighting INNER JOIN tblRhino ON tblRhinoSighting.RhinoID = tblRhino.RhinoID;
CREATE VIEW qryRhinoSpeciesSighting AS SELECT DISTINCT tblSighting.*, tblRhino.RhinoType AS RhinoType
  FROM tblSighting INNER JOIN (tblRhinoSighting INNER JOIN tblRhino ON tblRhinoSighting.RhinoID = tblRhino.RhinoID)
  ON tblSighting.SightingID = tblRhinoSighting.SightingID;
CREATE VIEW qrySightingDupe AS SELECT tblSighting.SightingID, tblSighting.SightingDate, tblSighting.SightingDDS,
  tblSighting.SightingDDE, tblSighting.SightingGroupSize, tblRhinoSighting.RhinoID
  FROM tblSighting INNER JOIN tblRhinoSighting ON tblSighting.SightingID = tblRhinoSighting.SightingID;
CREATE VIEW qryRhinoSightingAll AS SELECT tblSighting.*, tblRhino.RhinoName AS RhinoName, tblRhino.RhinoType AS RhinoType,
  tblRhinoSighting.Age AS Age, tblRhinoSighting.sex AS sex, tblRhinoSighting.ConditionScore AS ConditionScore, tblRhino.RhinoID AS RhinoID
  FROM tblSighting INNER JOIN (tblRhinoSighting INNER JOIN tblRhino ON tblRhinoSighting.RhinoID = tblRhino.RhinoID)
  ON tblSighting.SightingID = tblRhinoSighting.SightingID ORDER BY tblSighting.SightingDate DESC;
CREATE VIEW qryImmobilisationsAll AS SELECT tblImmobilisation.*, tblRhino.RhinoName, tblRhino.Sex, tblRhino.RhinoType,
  tblImmobilisationType.ImmobilisationTypeName, tblImmobilisationType.ImmobilisationTypeID
  FROM ((tblImmobilisation INNER JOIN tblRhino ON tblImmobilisation.RhinoID = tblRhino.RhinoID)
  INNER JOIN tblImmobilisationAction ON tblImmobilisation.ImmobilisationID = tblImmobilisationAction.ImmobilisationID)
  INNER JOIN tblImmobilisationType ON tblImmobilisationAction.ImmobilisationTypeID = tblImmobilisationType.ImmobilisationTypeID;

-- Data: the version, the immobilisation types in checkversion's order, one reserve with one
-- section, and the system rhinos that sightings of unidentified animals are booked to.
INSERT INTO tblVersion (VersionID, Version) VALUES (1, '1.6');
INSERT INTO tblImmobilisationType (ImmobilisationTypeName) VALUES ('Capture'), ('Dehorning'), ('Genetic Sample'),
  ('Notching'), ('Tracking Device'), ('Transponder'), ('Veterinary'), ('Horn Infusion'), ('Other');
INSERT INTO tblReserve (ReserveID, ReserveName, Password, ReportingOfficer, ContactPerson, ContactPhone, ContactEmail,
  EcologicalCarryingCapacity, EcologicalCarryingCapacityRW) VALUES (1, 'Rhino Reserve', '', '', '', '', '', '', '');
INSERT INTO tblSection (SectionID, ReserveID, SectionName, Size_Ha, AreaNotAvailable, ResponsiblePerson)
  VALUES (1, 1, 'Main Section', 10000, 0, '');
INSERT INTO tblRhino (RhinoName, RhinoType, Sex, SystemRhino) VALUES ('Clean', 'Black', 'Unknown', 1),
  ('Incomplete', 'Black', 'Unknown', 1), ('Clean', 'White', 'Unknown', 1), ('Incomplete', 'White', 'Unknown', 1);
