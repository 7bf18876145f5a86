-- NTMonitor database, version 0.3: schema and reference rows.
-- The build runs this script with the sqlite3 CLI into NTMonitor.MDB (the working database named in
-- App.config) and NTMonitor.SMU (the update template the database update reads).
-- Autonumber keys are INTEGER PRIMARY KEY AUTOINCREMENT, Jet Long columns INT, Jet Byte TINYINT,
-- Yes/No BIT, dates DATETIME (text 'yyyy-MM-dd HH:mm:ss'), doubles DOUBLE.

CREATE TABLE tbiSysKeyVal (strSysKey VARCHAR(50) NOT NULL PRIMARY KEY, strSysValue VARCHAR(255));
CREATE TABLE tbsCountry (idCountry INT NOT NULL PRIMARY KEY, strCountryName VARCHAR(100));
CREATE TABLE tbsConnType (idConnType INT NOT NULL PRIMARY KEY, strConnType VARCHAR(50));
CREATE TABLE tbsSeries (idSeries INT NOT NULL PRIMARY KEY, strName VARCHAR(50),
	dblUDCGradient DOUBLE NOT NULL, dblIDCGradient DOUBLE NOT NULL, dblUACGradient DOUBLE NOT NULL, dblIACGradient DOUBLE NOT NULL,
	dblUDCOffset DOUBLE NOT NULL, dblIDCOffset DOUBLE NOT NULL, dblUACOffset DOUBLE NOT NULL, dblIACOffset DOUBLE NOT NULL,
	dblTEMPGradient DOUBLE NOT NULL, dblTEMPOffset DOUBLE NOT NULL, dblSOLARGradient DOUBLE NOT NULL, dblSOLAROffset DOUBLE NOT NULL);
CREATE TABLE tbsInverterType (idInverterType INT NOT NULL PRIMARY KEY, strUIName VARCHAR(50), idSeries INT NOT NULL, idProtocol INT NOT NULL);
CREATE TABLE tbsStatus (idStatus INT NOT NULL, idSeries INT NOT NULL, idUILanguage INT NOT NULL, strStatus VARCHAR(255),
	PRIMARY KEY (idStatus, idSeries, idUILanguage));
CREATE TABLE tbcSerConf (idSerConf INTEGER PRIMARY KEY AUTOINCREMENT, strName VARCHAR(50), strDesc VARCHAR(255),
	intBaudRate INT NOT NULL DEFAULT 9600, bParity BIT NOT NULL DEFAULT 0, intBits INT NOT NULL DEFAULT 8,
	intStopBits INT NOT NULL DEFAULT 1, idHandshake INT NOT NULL DEFAULT 1);
CREATE TABLE tbcModemType (idModemType INT NOT NULL PRIMARY KEY, idModemCategory INT NOT NULL DEFAULT 1,
	strModemName VARCHAR(50), strDesc VARCHAR(255), strATDial VARCHAR(50), strATHangUp VARCHAR(50),
	strEscape VARCHAR(50), intEscapePause INT NOT NULL DEFAULT 0);
CREATE TABLE tbcModemInitString (idInitString INT NOT NULL PRIMARY KEY, strInit VARCHAR(255), strDesc VARCHAR(255),
	bEnabled BIT NOT NULL DEFAULT 1);
CREATE TABLE tbcModemTypeModemInitStrings (idModemType INT NOT NULL, idInitString INT NOT NULL, intOrder INT NOT NULL DEFAULT 0,
	PRIMARY KEY (idModemType, idInitString));
CREATE TABLE tbcLocation (idLocation INTEGER PRIMARY KEY AUTOINCREMENT, strName VARCHAR(255), strAdditional VARCHAR(255),
	strStreetNr VARCHAR(255), strCode VARCHAR(50), strCity VARCHAR(255), idCountry INT, strModemLine VARCHAR(255),
	strVoiceLine VARCHAR(255), bHidden BIT NOT NULL DEFAULT 0);
CREATE TABLE tbcSystem (idSystem INTEGER PRIMARY KEY AUTOINCREMENT, strName VARCHAR(255), strDesc VARCHAR(255),
	idLocation INT, idConnType INT NOT NULL DEFAULT 1, idModemType INT, idSerConf INT, bHidden BIT NOT NULL DEFAULT 0);
CREATE TABLE tbcInverter (idInverter INTEGER PRIMARY KEY AUTOINCREMENT, idSystem INT NOT NULL, idInverterType INT NOT NULL,
	strName VARCHAR(255), strInfo VARCHAR(255), byteAddress TINYINT NOT NULL DEFAULT 1, strSerNr VARCHAR(50),
	strFWVersion VARCHAR(50), idParent INT, byteSubInverterNr TINYINT, bIsHidden BIT NOT NULL DEFAULT 0);
CREATE TABLE tbwDayVal (idDayVal INTEGER PRIMARY KEY AUTOINCREMENT, idInverter INT NOT NULL, dtmDate DATETIME NOT NULL, dblPower DOUBLE);
CREATE TABLE tbwMonthVal (idMonthVal INTEGER PRIMARY KEY AUTOINCREMENT, idInverter INT NOT NULL, dtmDate DATETIME NOT NULL, dblPower DOUBLE);
CREATE TABLE tbwFifteenMin (idFifteenMin INTEGER PRIMARY KEY AUTOINCREMENT, idInverter INT NOT NULL, dtmDate DATETIME NOT NULL,
	dblUDC DOUBLE, dblIDC DOUBLE, dblUAC DOUBLE, dblIAC DOUBLE, dblTEMP DOUBLE, dblSOLAR DOUBLE, dblPower DOUBLE);
CREATE TABLE tbwStatusData (idStatusData INTEGER PRIMARY KEY AUTOINCREMENT, idInverter INT NOT NULL, idStatus INT,
	dtmStartDate DATETIME, dtmEndDate DATETIME);
CREATE TABLE tbwOnline (idOnline INTEGER PRIMARY KEY AUTOINCREMENT, idInverter INT, dtmDate DATETIME,
	dblUDC DOUBLE, dblIDC DOUBLE, dblUAC DOUBLE, dblIAC DOUBLE, dblPDC DOUBLE, dblPAC DOUBLE, dblTEMP DOUBLE,
	dblSOLAR DOUBLE, dblPowerDay DOUBLE, dblPowerSUM DOUBLE, dblOverflow DOUBLE, idStatus INT);
CREATE INDEX ixDayVal ON tbwDayVal(idInverter, dtmDate);
CREATE INDEX ixMonthVal ON tbwMonthVal(idInverter, dtmDate);
CREATE INDEX ixFifteenMin ON tbwFifteenMin(idInverter, dtmDate);
CREATE INDEX ixStatusData ON tbwStatusData(idInverter, dtmStartDate, idStatus);

INSERT INTO tbiSysKeyVal VALUES ('VERSION', '0.3');

INSERT INTO tbsConnType VALUES (1, 'Direkt'), (2, 'Modem');

INSERT INTO tbsCountry VALUES (81, 'Deutschland'), (14, 'Österreich'), (206, 'Schweiz'), (105, 'Italien'),
	(195, 'Spanien'), (73, 'Frankreich'), (150, 'Niederlande'), (21, 'Belgien'), (124, 'Luxemburg'),
	(56, 'Dänemark'), (170, 'Polen'), (57, 'Tschechien'), (222, 'Vereinigtes Königreich');

-- series (SERIES: 2 NT10K, 10 NT1800, 26 NT850V, 50 NT750V); value = raw * gradient + offset
INSERT INTO tbsSeries VALUES
	(2,  'NT10K',  2, 0.1, 1, 0.1, 0, 0, 0, 0, 1, -40, 5, 0),
	(10, 'NT1800', 2, 0.1, 1, 0.1, 0, 0, 0, 0, 1, -40, 5, 0),
	(26, 'NT850V', 2, 0.1, 1, 0.1, 0, 0, 0, 0, 1, -40, 5, 0),
	(50, 'NT750V', 2, 0.1, 1, 0.1, 0, 0, 0, 0, 1, -40, 5, 0);

-- inverter types of the bus scan; the first row is the default type (NT6000 750V V1.0)
INSERT INTO tbsInverterType VALUES
	(4,  'NT6000 750V V1.0', 50, 10),
	(12, 'NT6000 750V V1.1', 50, 11),
	(14, 'NT4000 750V V1.1', 50, 11),
	(15, 'NT2600 750V V1.1', 50, 11),
	(7,  'NT6000 850V', 26, 10),
	(8,  'NT5000 850V', 26, 10),
	(9,  'NT4000 850V', 26, 10),
	(10, 'NT2600 850V', 26, 10),
	(2,  'NT1800', 10, 10),
	(11, 'NT10K', 2, 12);

-- status texts per series and UI language (1 German, 2 English, 3 Spanish, 5 Italian)
CREATE TEMP TABLE tmpStatus (idStatus INT, idUILanguage INT, strStatus VARCHAR(255));
INSERT INTO tmpStatus VALUES
	(0, 1, 'Einspeisung'), (0, 2, 'Feeding'), (0, 3, 'Inyección'), (0, 5, 'Immissione'),
	(1, 1, 'Warten auf Einstrahlung'), (1, 2, 'Waiting for irradiation'), (1, 3, 'Esperando radiación'), (1, 5, 'Attesa irraggiamento'),
	(2, 1, 'Netzfehler'), (2, 2, 'Grid fault'), (2, 3, 'Fallo de red'), (2, 5, 'Guasto rete'),
	(3, 1, 'Isolationsfehler'), (3, 2, 'Insulation fault'), (3, 3, 'Fallo de aislamiento'), (3, 5, 'Guasto isolamento'),
	(4, 1, 'Übertemperatur'), (4, 2, 'Overtemperature'), (4, 3, 'Sobretemperatura'), (4, 5, 'Sovratemperatura'),
	(5, 1, 'Gerätefehler'), (5, 2, 'Device fault'), (5, 3, 'Fallo del equipo'), (5, 5, 'Guasto apparecchio'),
	(6, 1, 'Nacht'), (6, 2, 'Night'), (6, 3, 'Noche'), (6, 5, 'Notte');
INSERT INTO tbsStatus SELECT t.idStatus, s.idSeries, t.idUILanguage, t.strStatus FROM tmpStatus t, tbsSeries s;
DROP TABLE tmpStatus;

-- modem types: category 1 client (dial-out), category 2 server (answer); user types start at 200
INSERT INTO tbcModemType VALUES
	(1, 1, 'Standard Hayes Modem', 'analoges Modem, AT-Befehle', 'ATD', 'ATH', '+++', 1000),
	(2, 1, 'ISDN Terminal Adapter', 'ISDN TA mit AT-Befehlen', 'ATD', 'ATH', '+++', 1000),
	(100, 2, 'Standard Hayes Modem (Server)', 'analoges Modem, automatische Annahme', 'ATD', 'ATH', '+++', 1000);
-- init strings (user strings start at 10000)
INSERT INTO tbcModemInitString VALUES
	(1, 'ATZ', 'Reset', 1),
	(2, 'ATE0V1', 'Echo aus, Textmeldungen', 1),
	(3, 'AT&C1&D2', 'DCD und DTR', 1),
	(4, 'ATS0=1', 'automatische Annahme', 1);
INSERT INTO tbcModemTypeModemInitStrings VALUES
	(1, 1, 1), (1, 2, 2), (1, 3, 3),
	(2, 1, 1), (2, 2, 2),
	(100, 1, 1), (100, 2, 2), (100, 3, 3), (100, 4, 4);

INSERT INTO tbcSerConf (strName, strDesc, intBaudRate, bParity, intBits, intStopBits, idHandshake)
	VALUES ('COM1', NULL, 9600, 0, 8, 1, 1);
