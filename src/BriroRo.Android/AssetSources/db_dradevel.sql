-- =====================================================================================
-- db_dradevel.sql – lesbare Quelle der Systemdatenbank (Asset "db_dradevel.db") der App
-- BriroRo. Wird beim Build mit sqlite3 in obj/…/assets/db_dradevel.db übersetzt
-- (siehe src/BriroRo.Android/Assets.targets). Nichts Generiertes wird eingecheckt.
--
-- Regeln:
--  * Tabellen genau so, wie sqlite-net sie aus BrimeVo.Models anlegt (Spaltenreihenfolge inkl.).
--  * DateTime und TimeSpan als .NET-Ticks (bigint), bool als 0/1.
--  * Sprachen der App: 1 = Deutsch (Fallback), 2 = English. Jede Übersetzungstabelle hat
--    für jede Entität genau eine Zeile je Sprache.
--  * Ids sind explizit, weil der Code viele davon fest verdrahtet hat.
--  * Jede Plakettengruppe hat genau eine Plakette mit IsDefault = 1.
--  * Zone.Min/Max Latitude/Longitude = Bounding Box des Umrisses in AssetSources/kml/<KML>.
--
-- Tick-Hilfe: 01.01.2008 = 633347424000000000, 1 Tag = 864000000000 Ticks.
-- =====================================================================================

BEGIN;

-- -------------------------------------------------------------------------------------
-- Schema (von sqlite-net erzeugt; die Tabelle sqlite_sequence legt SQLite selbst an)
-- -------------------------------------------------------------------------------------
CREATE TABLE IF NOT EXISTS "ZonePlaketteMap" (
"ZoneId" integer ,
"PlaketteId" integer ,
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "Zone" (
"ElternzoneId" integer ,
"LandId" integer ,
"KML" varchar ,
"MinLatitude" float ,
"MaxLatitude" float ,
"MinLongitude" float ,
"MaxLongitude" float ,
"Bild" varchar ,
"InkraftSeit" bigint ,
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "Land" (
"TitelLocal" varchar ,
"Bild" varchar ,
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "LandTranslation" (
"LandId" integer ,
"SpracheId" integer ,
"Titel" varchar ,
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "Plakette" (
"LandId" integer ,
"PlakettengruppeId" integer ,
"IsDefault" integer ,
"Bild" varchar ,
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "PlaketteTranslation" (
"PlaketteId" integer ,
"SpracheId" integer ,
"Titel" varchar ,
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "Plakettengruppe" (
"LandId" integer ,
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "PlakettengruppeTranslation" (
"PlakettengruppeId" integer ,
"SpracheId" integer ,
"Titel" varchar ,
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "Registrierung" (
"LandId" integer ,
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "RegistrierungTranslation" (
"RegistrierungId" integer ,
"SpracheId" integer ,
"Titel" varchar ,
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "Shop" (
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "ShopTranslation" (
"ShopId" integer ,
"SpracheId" integer ,
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "ZoneTranslation" (
"ZoneId" integer ,
"SpracheId" integer ,
"Titel" varchar ,
"Erklärung" varchar ,
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "Zonenstatus" (
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "ZonenstatusTranslation" (
"ZonenstatusId" integer ,
"SpracheId" integer ,
"Titel" varchar ,
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "Fahrzeugart" (
"KategorieId" integer ,
"Bild" varchar ,
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "FahrzeugartTranslation" (
"FahrzeugartId" integer ,
"SpracheId" integer ,
"Titel" varchar ,
"Fahrzeugklasse" varchar ,
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "Kraftstoff" (
"Bild" varchar ,
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "KraftstoffTranslation" (
"KraftstoffId" integer ,
"SpracheId" integer ,
"Titel" varchar ,
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "FahrzeugartKraftstoffMap" (
"FahrzeugartId" integer ,
"KraftstoffId" integer ,
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "Euronorm" (
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "EuronormTranslation" (
"EuronormId" integer ,
"SpracheId" integer ,
"Titel" varchar ,
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "FahrzeugartEuronormMap" (
"FahrzeugartId" integer ,
"EuronormId" integer ,
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "Fahrzeugkategorie" (
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "FahrzeugkategorieTranslation" (
"FahrzeugkategorieId" integer ,
"SpracheId" integer ,
"Titel" varchar ,
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "Zonenvorwarnart" (
"Gültigkeit" bigint ,
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "ZonenvorwarnartTranslation" (
"ZonenvorwarnartId" integer ,
"SpracheId" integer ,
"TitelGegenwart" varchar ,
"TitelVergangenheit" varchar ,
"TitelZukunft" varchar ,
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "Sondereigenschaft" (
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "SondereigenschaftTranslation" (
"SondereigenschaftId" integer ,
"SpracheId" integer ,
"Titel" varchar ,
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "ZonenmeldungZeitlich" (
"Typo3Id" integer ,
"ZoneId" integer ,
"PlaketteId" integer ,
"ZonenstatusId" integer ,
"FahrzeugartId" integer ,
"Timestamp" bigint ,
"HebtZonenmeldungAuf" integer ,
"Id" integer primary key autoincrement not null );
CREATE TABLE IF NOT EXISTS "Zonenvorwarnung" (
"Typo3Id" integer ,
"ZoneId" integer ,
"ZonenvorwarnartId" integer ,
"Timestamp" bigint ,
"Id" integer primary key autoincrement not null );

-- -------------------------------------------------------------------------------------
-- Länder (Ids fest verdrahtet in LandRepository / LandViewModel)
-- TitelLocal = Name in der Landessprache, Bild = Drawable "<Land>Alle" (Polen hat keins)
-- -------------------------------------------------------------------------------------
INSERT INTO Land (Id, TitelLocal, Bild) VALUES
  ( 20, 'België',         'BelgienAlle'),
  ( 56, 'Danmark',        'DaenemarkAlle'),
  ( 54, 'Deutschland',    'DeutschlandAlle'),
  ( 67, 'Suomi',          'FinnlandAlle'),
  ( 72, 'France',         'FrankreichAlle'),
  ( 85, 'Ελλάδα',         'GriechenlandAlle'),
  ( 74, 'United Kingdom', 'GrossbritannienAlle'),
  (157, 'Nederland',      'NiederlandeAlle'),
  (158, 'Norge',          'NorwegenAlle'),
  ( 13, 'Österreich',     'OesterreichAlle'),
  (170, 'Polska',         NULL),
  (174, 'Portugal',       'PortugalAlle'),
  (186, 'Sverige',        'SchwedenAlle'),
  ( 41, 'Schweiz',        'SchweizAlle'),
  ( 65, 'España',         'SpanienAlle'),
  ( 53, 'Česko',          'TschechienAlle'),
  ( 95, 'Magyarország',   'UngarnAlle');

INSERT INTO LandTranslation (LandId, SpracheId, Titel) VALUES
  ( 20, 1, 'Belgien'),        ( 20, 2, 'Belgium'),
  ( 56, 1, 'Dänemark'),       ( 56, 2, 'Denmark'),
  ( 54, 1, 'Deutschland'),    ( 54, 2, 'Germany'),
  ( 67, 1, 'Finnland'),       ( 67, 2, 'Finland'),
  ( 72, 1, 'Frankreich'),     ( 72, 2, 'France'),
  ( 85, 1, 'Griechenland'),   ( 85, 2, 'Greece'),
  ( 74, 1, 'Großbritannien'), ( 74, 2, 'United Kingdom'),
  (157, 1, 'Niederlande'),    (157, 2, 'Netherlands'),
  (158, 1, 'Norwegen'),       (158, 2, 'Norway'),
  ( 13, 1, 'Österreich'),     ( 13, 2, 'Austria'),
  (170, 1, 'Polen'),          (170, 2, 'Poland'),
  (174, 1, 'Portugal'),       (174, 2, 'Portugal'),
  (186, 1, 'Schweden'),       (186, 2, 'Sweden'),
  ( 41, 1, 'Schweiz'),        ( 41, 2, 'Switzerland'),
  ( 65, 1, 'Spanien'),        ( 65, 2, 'Spain'),
  ( 53, 1, 'Tschechien'),     ( 53, 2, 'Czechia'),
  ( 95, 1, 'Ungarn'),         ( 95, 2, 'Hungary');

-- -------------------------------------------------------------------------------------
-- Plakettengruppen: ein Plakettensystem je Gruppe, damit ein Fahrzeug nur eine Plakette
-- der Gruppe haben kann. Genau eine Plakette je Gruppe ist IsDefault = 1 ("keine").
--   1 Umweltplakette (DE)      Default 22
--   2 E-Plakette (DE)          Default 390
--   3 Crit'Air (FR)            Default 21
--   4 Umweltpickerl (AT)       Default 20
--   5 Distintivo ambiental (ES) Default 329
-- -------------------------------------------------------------------------------------
INSERT INTO Plakettengruppe (Id, LandId) VALUES
  (1, 54),
  (2, 54),
  (3, 72),
  (4, 13),
  (5, 65);

INSERT INTO PlakettengruppeTranslation (PlakettengruppeId, SpracheId, Titel) VALUES
  (1, 1, 'Umweltplakette'),              (1, 2, 'German emissions sticker (Umweltplakette)'),
  (2, 1, 'E-Plakette'),                  (2, 2, 'German E sticker (electric vehicles)'),
  (3, 1, 'Crit''Air-Vignette'),          (3, 2, 'Crit''Air sticker'),
  (4, 1, 'Umweltpickerl'),               (4, 2, 'Austrian emissions sticker (Umweltpickerl)'),
  (5, 1, 'Distintivo ambiental (DGT)'),  (5, 2, 'Spanish environmental label (DGT)');

-- Plaketten (Ids fest verdrahtet in PlaketteRepository und den Einfahrstatus-Providern)
INSERT INTO Plakette (Id, LandId, PlakettengruppeId, IsDefault, Bild) VALUES
  -- Deutschland: Umweltplakette (Kennzeichnungsverordnung, 35. BImSchV)
  (  1, 54, 1, 0, 'Gruene_Plakette_1000px'),
  (  2, 54, 1, 0, 'Gelbe_Plakette_1000px'),
  (  3, 54, 1, 0, 'Rote_Plakette_1000px'),
  ( 22, 54, 1, 1, 'Keine_Plakette_DE_1000px'),
  -- Deutschland: E-Plakette für Elektrofahrzeuge mit ausländischem Kennzeichen
  (389, 54, 2, 0, 'EPlakette_ST_2015E_1000px'),
  (390, 54, 2, 1, 'Keine_E_Plakette_1000px'),
  -- Frankreich: Crit'Air (certificat qualité de l'air)
  ( 12, 72, 3, 0, 'CA_E_gruen_1000px'),
  ( 13, 72, 3, 0, 'CA_1_violett_1000px'),
  ( 14, 72, 3, 0, 'CA_2_gelb_1000px'),
  ( 15, 72, 3, 0, 'CA_3_orange_1000px'),
  ( 16, 72, 3, 0, 'CA_4_braun_1000px'),
  ( 17, 72, 3, 0, 'CA_5_grau_1000px'),
  ( 21, 72, 3, 1, 'CA_keine_1000px'),
  -- Österreich: Abgasklassen-Kennzeichnung (Umweltpickerl), Klasse 6 (beste) bis 1
  (  6, 13, 4, 0, 'Pickerl_6_1000px'),
  (  5, 13, 4, 0, 'Pickerl_5_1000px'),
  (  4, 13, 4, 0, 'Pickerl_4_1000px'),
  (  9, 13, 4, 0, 'Pickerl_3_1000px'),
  (  8, 13, 4, 0, 'Pickerl_2_1000px'),
  (  7, 13, 4, 0, 'Pickerl_1_1000px'),
  ( 20, 13, 4, 1, 'Keine_Plakette_AT_1000px'),
  -- Spanien: Distintivo ambiental der DGT
  (333, 65, 5, 0, 'ES_Plakette_0_1000px'),
  (332, 65, 5, 0, 'ES_Plakette_ECO_1000px'),
  (331, 65, 5, 0, 'ES_Plakette_C_1000px'),
  (330, 65, 5, 0, 'ES_Plakette_B_1000px'),
  (329, 65, 5, 1, 'ES_Plakette_keine_1000px');

INSERT INTO PlaketteTranslation (PlaketteId, SpracheId, Titel) VALUES
  (  1, 1, 'Grüne Plakette (4)'),             (  1, 2, 'Green sticker (4)'),
  (  2, 1, 'Gelbe Plakette (3)'),             (  2, 2, 'Yellow sticker (3)'),
  (  3, 1, 'Rote Plakette (2)'),              (  3, 2, 'Red sticker (2)'),
  ( 22, 1, 'keine Umweltplakette'),           ( 22, 2, 'no emissions sticker'),
  (389, 1, 'E-Plakette'),                     (389, 2, 'E sticker (electric vehicle)'),
  (390, 1, 'keine E-Plakette'),               (390, 2, 'no E sticker'),
  ( 12, 1, 'Crit''Air E (grün)'),             ( 12, 2, 'Crit''Air E (green)'),
  ( 13, 1, 'Crit''Air 1 (violett)'),          ( 13, 2, 'Crit''Air 1 (purple)'),
  ( 14, 1, 'Crit''Air 2 (gelb)'),             ( 14, 2, 'Crit''Air 2 (yellow)'),
  ( 15, 1, 'Crit''Air 3 (orange)'),           ( 15, 2, 'Crit''Air 3 (orange)'),
  ( 16, 1, 'Crit''Air 4 (braun)'),            ( 16, 2, 'Crit''Air 4 (brown)'),
  ( 17, 1, 'Crit''Air 5 (grau)'),             ( 17, 2, 'Crit''Air 5 (grey)'),
  ( 21, 1, 'keine Crit''Air-Vignette'),       ( 21, 2, 'no Crit''Air sticker'),
  (  6, 1, 'Klasse 6 (violett)'),             (  6, 2, 'Class 6 (purple)'),
  (  5, 1, 'Klasse 5 (blau)'),                (  5, 2, 'Class 5 (blue)'),
  (  4, 1, 'Klasse 4 (grün)'),                (  4, 2, 'Class 4 (green)'),
  (  9, 1, 'Klasse 3 (gelb)'),                (  9, 2, 'Class 3 (yellow)'),
  (  8, 1, 'Klasse 2 (rot)'),                 (  8, 2, 'Class 2 (red)'),
  (  7, 1, 'Klasse 1 (schwarz)'),             (  7, 2, 'Class 1 (black)'),
  ( 20, 1, 'kein Umweltpickerl'),             ( 20, 2, 'no Umweltpickerl'),
  (333, 1, '0 Emisiones (blau)'),             (333, 2, 'Zero emissions "0" (blue)'),
  (332, 1, 'ECO (blau/grün)'),                (332, 2, 'ECO (blue/green)'),
  (331, 1, 'C (grün)'),                       (331, 2, 'C (green)'),
  (330, 1, 'B (gelb)'),                       (330, 2, 'B (yellow)'),
  (329, 1, 'kein Distintivo ambiental'),      (329, 2, 'no environmental label');

-- -------------------------------------------------------------------------------------
-- Registrierungen (RegistrierungRepository). Belgien registriert statt Plaketten.
-- -------------------------------------------------------------------------------------
INSERT INTO Registrierung (Id, LandId) VALUES
  (  1,  20),   -- Antwerpen/Gent (Flämische LEZ)
  (  2,  20),   -- Brüssel
  (155,  56),   -- Dänemark (Miljøzoner)
  ( 83,  74),   -- London LEZ
  ( 85,  74),   -- London ULEZ
  (119, 157),   -- Rotterdam Maasvlakte
  (146,  65),   -- Barcelona ZBE
  (101,  53),   -- Prag 1
  (110,  53),   -- Prag 2
  (137,  95);   -- Budapest

INSERT INTO RegistrierungTranslation (RegistrierungId, SpracheId, Titel) VALUES
  (  1, 1, 'LEZ-Registrierung Antwerpen/Gent'),   (  1, 2, 'LEZ registration Antwerp/Ghent'),
  (  2, 1, 'LEZ-Registrierung Brüssel'),          (  2, 2, 'LEZ registration Brussels'),
  (155, 1, 'Registrierung Miljøzone Dänemark'),   (155, 2, 'Denmark environmental zone registration'),
  ( 83, 1, 'Registrierung London LEZ'),           ( 83, 2, 'London LEZ registration'),
  ( 85, 1, 'Registrierung London ULEZ'),          ( 85, 2, 'London ULEZ registration'),
  (119, 1, 'Registrierung Rotterdam Maasvlakte'), (119, 2, 'Rotterdam Maasvlakte registration'),
  (146, 1, 'Registrierung ZBE Barcelona'),        (146, 2, 'Barcelona LEZ (ZBE) registration'),
  (101, 1, 'Genehmigung Prag 1'),                 (101, 2, 'Prague 1 permit'),
  (110, 1, 'Genehmigung Prag 2'),                 (110, 2, 'Prague 2 permit'),
  (137, 1, 'Registrierung Budapest'),             (137, 2, 'Budapest registration');

-- -------------------------------------------------------------------------------------
-- Fahrzeugkategorien (nur 38 = unmotorisiert ist fest verdrahtet)
-- -------------------------------------------------------------------------------------
INSERT INTO Fahrzeugkategorie (Id) VALUES (1), (2), (3), (4), (38);

INSERT INTO FahrzeugkategorieTranslation (FahrzeugkategorieId, SpracheId, Titel) VALUES
  ( 1, 1, 'Krafträder und Leichtfahrzeuge (Klasse L)'),  ( 1, 2, 'Motorcycles and light vehicles (category L)'),
  ( 2, 1, 'Pkw, Wohnmobile und Busse (Klasse M)'),        ( 2, 2, 'Cars, motorhomes and buses (category M)'),
  ( 3, 1, 'Nutzfahrzeuge (Klasse N)'),                    ( 3, 2, 'Goods vehicles (category N)'),
  ( 4, 1, 'Zugmaschinen (Klasse T)'),                     ( 4, 2, 'Tractors (category T)'),
  (38, 1, 'ohne Motor'),                                  (38, 2, 'unmotorised');

-- -------------------------------------------------------------------------------------
-- Fahrzeugarten (Ids fest verdrahtet in EinfahrstatusProvider: L 1-7, M 8-12/199, N 13-16,
-- T 81, unmotorisiert 154-158). Fahrzeugklasse leer = unmotorisiert.
-- -------------------------------------------------------------------------------------
INSERT INTO Fahrzeugart (Id, KategorieId, Bild) VALUES
  (  1,  1, 'MofaMoped'),
  (  4,  1, 'DreiRadLangsamer45kmh'),
  (  2,  1, 'Motorrad'),
  (  3,  1, 'MotorradBW'),
  (  5,  1, 'DreiRadSchneller45kmh'),
  (  6,  1, 'VierRadLeicht'),
  (  7,  1, 'VierRadSchwer'),
  (  8,  2, 'PKW'),
  (  9,  2, 'WohnmobilLeichter3500kg'),
  ( 10,  2, 'WohnmobilSchwerer3500kg'),
  (199,  2, 'Gelaendewagen'),
  ( 11,  2, 'Kleinbus'),
  ( 12,  2, 'Reisebus'),
  ( 13,  3, 'LeichteNutzfahrzeuge'),
  ( 14,  3, 'LKWwenigerAls12t'),
  ( 15,  3, 'LKWtransporterKleiner7t'),
  ( 16,  3, 'LKWmehrAls12t'),
  ( 81,  4, 'ZugmaschinenT1'),
  (154, 38, 'Fussgaenger'),
  (155, 38, 'Fahrrad'),
  (156, 38, 'Tretroller'),
  (157, 38, 'Skateboard'),
  (158, 38, 'Pferd');

INSERT INTO FahrzeugartTranslation (FahrzeugartId, SpracheId, Titel, Fahrzeugklasse) VALUES
  (  1, 1, 'Mofa / Moped (bis 45 km/h)',             'L1e'), (  1, 2, 'Moped (up to 45 km/h)',                  'L1e'),
  (  4, 1, 'Dreirädriges Kleinkraftrad (bis 45 km/h)', 'L2e'), (  4, 2, 'Three-wheel moped (up to 45 km/h)',    'L2e'),
  (  2, 1, 'Motorrad',                               'L3e'), (  2, 2, 'Motorcycle',                             'L3e'),
  (  3, 1, 'Motorrad mit Beiwagen',                  'L4e'), (  3, 2, 'Motorcycle with sidecar',                'L4e'),
  (  5, 1, 'Motordreirad (über 45 km/h)',            'L5e'), (  5, 2, 'Motor tricycle (over 45 km/h)',          'L5e'),
  (  6, 1, 'Leichtes Vierradmobil',                  'L6e'), (  6, 2, 'Light quadricycle',                      'L6e'),
  (  7, 1, 'Schweres Vierradmobil',                  'L7e'), (  7, 2, 'Heavy quadricycle',                      'L7e'),
  (  8, 1, 'PKW',                                    'M1'),  (  8, 2, 'Car',                                    'M1'),
  (  9, 1, 'Wohnmobil (bis 3,5 t)',                  'M1'),  (  9, 2, 'Motorhome (up to 3.5 t)',                'M1'),
  ( 10, 1, 'Wohnmobil (über 3,5 t)',                 'M1'),  ( 10, 2, 'Motorhome (over 3.5 t)',                 'M1'),
  (199, 1, 'Geländewagen',                           'M1G'), (199, 2, 'Off-road vehicle',                       'M1G'),
  ( 11, 1, 'Kleinbus (bis 5 t)',                     'M2'),  ( 11, 2, 'Minibus (up to 5 t)',                    'M2'),
  ( 12, 1, 'Reisebus (über 5 t)',                    'M3'),  ( 12, 2, 'Coach / bus (over 5 t)',                 'M3'),
  ( 13, 1, 'Kleintransporter (bis 3,5 t)',           'N1'),  ( 13, 2, 'Light goods vehicle (up to 3.5 t)',      'N1'),
  ( 14, 1, 'Lkw (3,5 bis 12 t)',                     'N2'),  ( 14, 2, 'Lorry (3.5 to 12 t)',                    'N2'),
  ( 15, 1, 'Transporter (3,5 bis 7,5 t)',            'N2'),  ( 15, 2, 'Van (3.5 to 7.5 t)',                     'N2'),
  ( 16, 1, 'Schwerer Lkw (über 12 t)',               'N3'),  ( 16, 2, 'Heavy lorry (over 12 t)',                'N3'),
  ( 81, 1, 'Land- oder forstwirtschaftliche Zugmaschine', 'T'), ( 81, 2, 'Agricultural or forestry tractor',   'T'),
  (154, 1, 'Fußgänger',                              ''),    (154, 2, 'Pedestrian',                             ''),
  (155, 1, 'Fahrrad',                                ''),    (155, 2, 'Bicycle',                                ''),
  (156, 1, 'Tretroller',                             ''),    (156, 2, 'Kick scooter',                           ''),
  (157, 1, 'Skateboard',                             ''),    (157, 2, 'Skateboard',                             ''),
  (158, 1, 'Pferd',                                  ''),    (158, 2, 'Horse',                                  '');

-- -------------------------------------------------------------------------------------
-- Kraftstoffe (KraftstoffRepository). 696 Bioethanol zählt als Benzin.
-- 573-579 sind die "Kraftstoffe" der unmotorisierten Fahrzeugarten (mit Augenzwinkern).
-- -------------------------------------------------------------------------------------
INSERT INTO Kraftstoff (Id, Bild) VALUES
  (477, 'Elektro'),
  (489, 'Erdgas'),
  (501, 'Diesel'),
  (513, 'Benzin'),
  (525, 'LPG'),
  (526, 'Wasserstoff'),
  (696, 'Benzin'),
  (579, 'Antimaterie'),
  (576, 'Sushi'),
  (577, 'Schokolade'),
  (578, 'Hafer'),
  (573, 'Aepfel'),
  (574, 'Pizza'),
  (575, 'Karotten');

INSERT INTO KraftstoffTranslation (KraftstoffId, SpracheId, Titel) VALUES
  (477, 1, 'Elektro'),                 (477, 2, 'Electric'),
  (489, 1, 'Erdgas (CNG)'),            (489, 2, 'Natural gas (CNG)'),
  (501, 1, 'Diesel'),                  (501, 2, 'Diesel'),
  (513, 1, 'Benzin'),                  (513, 2, 'Petrol'),
  (525, 1, 'Autogas (LPG)'),           (525, 2, 'Autogas (LPG)'),
  (526, 1, 'Wasserstoff'),             (526, 2, 'Hydrogen'),
  (696, 1, 'Bioethanol (E85)'),        (696, 2, 'Bioethanol (E85)'),
  (579, 1, 'Antimaterie'),             (579, 2, 'Antimatter'),
  (576, 1, 'Sushi'),                   (576, 2, 'Sushi'),
  (577, 1, 'Schokolade'),              (577, 2, 'Chocolate'),
  (578, 1, 'Hafer'),                   (578, 2, 'Oats'),
  (573, 1, 'Äpfel'),                   (573, 2, 'Apples'),
  (574, 1, 'Pizza'),                   (574, 2, 'Pizza'),
  (575, 1, 'Karotten'),                (575, 2, 'Carrots');

-- Welche Kraftstoffe zu welcher Fahrzeugart passen
INSERT INTO FahrzeugartKraftstoffMap (FahrzeugartId, KraftstoffId) VALUES
  -- L: Mofa, Kleinkrafträder, Motorräder
  (  1, 513), (  1, 477),
  (  4, 513), (  4, 477),
  (  2, 513), (  2, 477),
  (  3, 513), (  3, 477),
  -- L: Motordreiräder und Vierradmobile
  (  5, 513), (  5, 501), (  5, 477),
  (  6, 513), (  6, 501), (  6, 477),
  (  7, 513), (  7, 501), (  7, 477),
  -- M1: PKW und Geländewagen
  (  8, 513), (  8, 501), (  8, 477), (  8, 489), (  8, 525), (  8, 526), (  8, 696),
  (199, 513), (199, 501), (199, 477), (199, 489), (199, 525), (199, 526), (199, 696),
  -- M1: Wohnmobile
  (  9, 501), (  9, 513), (  9, 477), (  9, 489), (  9, 525),
  ( 10, 501), ( 10, 513), ( 10, 477), ( 10, 489), ( 10, 525),
  -- M2/M3: Busse
  ( 11, 501), ( 11, 513), ( 11, 477), ( 11, 489), ( 11, 525), ( 11, 526),
  ( 12, 501), ( 12, 477), ( 12, 489), ( 12, 526),
  -- N: Nutzfahrzeuge
  ( 13, 501), ( 13, 513), ( 13, 477), ( 13, 489), ( 13, 525), ( 13, 526),
  ( 14, 501), ( 14, 477), ( 14, 489), ( 14, 526),
  ( 15, 501), ( 15, 513), ( 15, 477), ( 15, 489), ( 15, 525), ( 15, 526),
  ( 16, 501), ( 16, 477), ( 16, 489), ( 16, 526),
  -- T: Zugmaschinen
  ( 81, 501), ( 81, 477), ( 81, 489),
  -- ohne Motor: Muskelkraft braucht andere Energie
  (154, 574), (154, 576), (154, 577), (154, 573),   -- Fußgänger: Pizza, Sushi, Schokolade, Äpfel
  (155, 574), (155, 576), (155, 577), (155, 573),   -- Fahrrad
  (156, 574), (156, 577), (156, 576),               -- Tretroller
  (157, 574), (157, 577), (157, 579),               -- Skateboard (mit Antimaterie wird daraus ein Hoverboard)
  (158, 578), (158, 573), (158, 575);               -- Pferd: Hafer, Äpfel, Karotten

-- -------------------------------------------------------------------------------------
-- Euronormen (EuronormRepository): 1-8 für L/M/N, 9-14 Abgasstufen für Zugmaschinen (T)
-- -------------------------------------------------------------------------------------
INSERT INTO Euronorm (Id) VALUES (1), (2), (3), (4), (5), (6), (7), (8), (9), (10), (11), (12), (13), (14);

INSERT INTO EuronormTranslation (EuronormId, SpracheId, Titel) VALUES
  ( 1, 1, 'Euro 0'),          ( 1, 2, 'Euro 0'),
  ( 2, 1, 'Euro 1'),          ( 2, 2, 'Euro 1'),
  ( 3, 1, 'Euro 2'),          ( 3, 2, 'Euro 2'),
  ( 4, 1, 'Euro 3'),          ( 4, 2, 'Euro 3'),
  ( 5, 1, 'Euro 4'),          ( 5, 2, 'Euro 4'),
  ( 6, 1, 'Euro 5'),          ( 6, 2, 'Euro 5'),
  ( 7, 1, 'Euro 6'),          ( 7, 2, 'Euro 6'),
  ( 8, 1, 'Null-Emission'),   ( 8, 2, 'Zero emission'),
  ( 9, 1, 'Phase 0'),         ( 9, 2, 'Stage 0'),
  (10, 1, 'Phase I'),         (10, 2, 'Stage I'),
  (11, 1, 'Phase II'),        (11, 2, 'Stage II'),
  (12, 1, 'Phase IIIA'),      (12, 2, 'Stage IIIA'),
  (13, 1, 'Phase IIIB'),      (13, 2, 'Stage IIIB'),
  (14, 1, 'Phase IV'),        (14, 2, 'Stage IV');

INSERT INTO FahrzeugartEuronormMap (FahrzeugartId, EuronormId) VALUES
  -- alle motorisierten L-, M- und N-Fahrzeugarten: Euro 0 bis Null-Emission
  (  1, 1), (  1, 2), (  1, 3), (  1, 4), (  1, 5), (  1, 6), (  1, 7), (  1, 8),
  (  4, 1), (  4, 2), (  4, 3), (  4, 4), (  4, 5), (  4, 6), (  4, 7), (  4, 8),
  (  2, 1), (  2, 2), (  2, 3), (  2, 4), (  2, 5), (  2, 6), (  2, 7), (  2, 8),
  (  3, 1), (  3, 2), (  3, 3), (  3, 4), (  3, 5), (  3, 6), (  3, 7), (  3, 8),
  (  5, 1), (  5, 2), (  5, 3), (  5, 4), (  5, 5), (  5, 6), (  5, 7), (  5, 8),
  (  6, 1), (  6, 2), (  6, 3), (  6, 4), (  6, 5), (  6, 6), (  6, 7), (  6, 8),
  (  7, 1), (  7, 2), (  7, 3), (  7, 4), (  7, 5), (  7, 6), (  7, 7), (  7, 8),
  (  8, 1), (  8, 2), (  8, 3), (  8, 4), (  8, 5), (  8, 6), (  8, 7), (  8, 8),
  (  9, 1), (  9, 2), (  9, 3), (  9, 4), (  9, 5), (  9, 6), (  9, 7), (  9, 8),
  ( 10, 1), ( 10, 2), ( 10, 3), ( 10, 4), ( 10, 5), ( 10, 6), ( 10, 7), ( 10, 8),
  (199, 1), (199, 2), (199, 3), (199, 4), (199, 5), (199, 6), (199, 7), (199, 8),
  ( 11, 1), ( 11, 2), ( 11, 3), ( 11, 4), ( 11, 5), ( 11, 6), ( 11, 7), ( 11, 8),
  ( 12, 1), ( 12, 2), ( 12, 3), ( 12, 4), ( 12, 5), ( 12, 6), ( 12, 7), ( 12, 8),
  ( 13, 1), ( 13, 2), ( 13, 3), ( 13, 4), ( 13, 5), ( 13, 6), ( 13, 7), ( 13, 8),
  ( 14, 1), ( 14, 2), ( 14, 3), ( 14, 4), ( 14, 5), ( 14, 6), ( 14, 7), ( 14, 8),
  ( 15, 1), ( 15, 2), ( 15, 3), ( 15, 4), ( 15, 5), ( 15, 6), ( 15, 7), ( 15, 8),
  ( 16, 1), ( 16, 2), ( 16, 3), ( 16, 4), ( 16, 5), ( 16, 6), ( 16, 7), ( 16, 8),
  -- Zugmaschinen: Abgasstufen Phase 0 bis IV
  ( 81, 9), ( 81, 10), ( 81, 11), ( 81, 12), ( 81, 13), ( 81, 14);

-- -------------------------------------------------------------------------------------
-- Sondereigenschaften (SondereigenschaftRepository, Prädikate in EinfahrstatusProvider)
-- -------------------------------------------------------------------------------------
INSERT INTO Sondereigenschaft (Id) VALUES
  (2), (5), (7), (9), (10), (11), (12), (13), (14), (15), (16), (17), (18), (19), (20), (21),
  (22), (23), (24), (25), (26), (27), (28), (29), (31), (32), (33), (34), (283), (292);

INSERT INTO SondereigenschaftTranslation (SondereigenschaftId, SpracheId, Titel) VALUES
  (  2, 1, 'Arzt'),                         (  2, 2, 'Doctor'),
  (  5, 1, 'Oldtimer'),                     (  5, 2, 'Historic vehicle'),
  (  7, 1, 'Hebamme'),                      (  7, 2, 'Midwife'),
  (  9, 1, 'Bagger'),                       (  9, 2, 'Excavator'),
  ( 10, 1, 'Behindertenfahrzeug'),          ( 10, 2, 'Vehicle for disabled persons'),
  ( 11, 1, 'Betonmischer'),                 ( 11, 2, 'Concrete mixer'),
  ( 12, 1, 'Feuerwehr'),                    ( 12, 2, 'Fire brigade'),
  ( 13, 1, 'Krankenschwester'),             ( 13, 2, 'Nurse'),
  ( 14, 1, 'Krankentransport'),             ( 14, 2, 'Patient transport'),
  ( 15, 1, 'Küstenwache'),                  ( 15, 2, 'Coast guard'),
  ( 16, 1, 'Militär'),                      ( 16, 2, 'Military'),
  ( 17, 1, 'Mobiler Kran'),                 ( 17, 2, 'Mobile crane'),
  ( 18, 1, 'Polizei'),                      ( 18, 2, 'Police'),
  ( 19, 1, 'Showcar'),                      ( 19, 2, 'Show car'),
  ( 20, 1, 'Sicherheitsunternehmen'),       ( 20, 2, 'Security company'),
  ( 21, 1, 'Tierarzt'),                     ( 21, 2, 'Veterinarian'),
  ( 22, 1, 'Umzugswagen'),                  ( 22, 2, 'Removal van'),
  ( 23, 1, 'Zirkuswagen'),                  ( 23, 2, 'Circus vehicle'),
  ( 24, 1, 'Zoll'),                         ( 24, 2, 'Customs'),
  ( 25, 1, 'Schneepflug'),                  ( 25, 2, 'Snowplough'),
  ( 26, 1, 'Kehrmaschine'),                 ( 26, 2, 'Street sweeper'),
  ( 27, 1, 'ÖPNV'),                         ( 27, 2, 'Public transport'),
  ( 28, 1, 'Müllwagen'),                    ( 28, 2, 'Refuse collection vehicle'),
  ( 29, 1, 'Taxi'),                         ( 29, 2, 'Taxi'),
  ( 31, 1, 'Abschleppdienst'),              ( 31, 2, 'Towing service'),
  ( 32, 1, 'Leichenwagen'),                 ( 32, 2, 'Hearse'),
  ( 33, 1, 'Krankenwagen'),                 ( 33, 2, 'Ambulance'),
  ( 34, 1, 'Motorisierte Pferdekutsche'),   ( 34, 2, 'Motorised horse carriage'),
  (283, 1, 'Fahrgemeinschaft'),             (283, 2, 'Car pool'),
  (292, 1, 'Mietwagen mit Fahrer'),         (292, 2, 'Private hire vehicle');

-- -------------------------------------------------------------------------------------
-- Zonenstatus (ZonenstatusRepository: 1 Erlaubt, 2 Verboten, 3 UngeradeVerboten,
-- 4 GeradeVerboten). 1 und 2 MÜSSEN existieren.
-- -------------------------------------------------------------------------------------
INSERT INTO Zonenstatus (Id) VALUES (1), (2), (3), (4);

INSERT INTO ZonenstatusTranslation (ZonenstatusId, SpracheId, Titel) VALUES
  (1, 1, 'Einfahrt erlaubt'),                                (1, 2, 'Entry permitted'),
  (2, 1, 'Einfahrt verboten'),                               (2, 2, 'Entry prohibited'),
  (3, 1, 'Fahrverbot für ungerade Kennzeichen (ungerade Tage)'), (3, 2, 'No entry for odd number plates (odd days)'),
  (4, 1, 'Fahrverbot für gerade Kennzeichen (gerade Tage)'),     (4, 2, 'No entry for even number plates (even days)');

-- -------------------------------------------------------------------------------------
-- Vorwarnarten (Smog/Luftqualität). Gültigkeit als TimeSpan-Ticks (1 Tag = 864000000000).
-- 6 = keine Vorwarnung (ZonenvorwarnungViewModel.IsWarnung).
-- -------------------------------------------------------------------------------------
INSERT INTO Zonenvorwarnart (Id, "Gültigkeit") VALUES
  (1,  864000000000),    -- Feinstaubalarm: 1 Tag
  (2,  864000000000),    -- Ozonwarnung: 1 Tag
  (3,  864000000000),    -- Stickstoffdioxid-Warnung: 1 Tag
  (4,  864000000000),    -- Schadstoffepisode / circulation différenciée: 1 Tag
  (5, 2592000000000),    -- mehrtägige Smogwarnung: 3 Tage
  (6,  864000000000);    -- keine Vorwarnung (Entwarnung): 1 Tag

INSERT INTO ZonenvorwarnartTranslation (ZonenvorwarnartId, SpracheId, TitelGegenwart, TitelVergangenheit, TitelZukunft) VALUES
  (1, 1, 'Feinstaubalarm',                    'Feinstaubalarm beendet',                 'Feinstaubalarm angekündigt'),
  (1, 2, 'Particulate matter alert',          'Particulate matter alert ended',         'Particulate matter alert announced'),
  (2, 1, 'Ozonwarnung',                       'Ozonwarnung beendet',                    'Ozonwarnung angekündigt'),
  (2, 2, 'Ozone warning',                     'Ozone warning ended',                    'Ozone warning announced'),
  (3, 1, 'Stickstoffdioxid-Warnung',          'Stickstoffdioxid-Warnung beendet',       'Stickstoffdioxid-Warnung angekündigt'),
  (3, 2, 'Nitrogen dioxide warning',          'Nitrogen dioxide warning ended',         'Nitrogen dioxide warning announced'),
  (4, 1, 'Schadstoffepisode: Fahrbeschränkungen nach Plakette', 'Schadstoffepisode beendet', 'Schadstoffepisode angekündigt'),
  (4, 2, 'Pollution episode: traffic restricted by sticker',    'Pollution episode ended',   'Pollution episode announced'),
  (5, 1, 'Smogwarnung (mehrtägig)',           'Smogwarnung beendet',                    'Smogwarnung angekündigt'),
  (5, 2, 'Smog warning (several days)',       'Smog warning ended',                     'Smog warning announced'),
  (6, 1, 'keine Vorwarnung',                  'keine Vorwarnung',                       'keine Vorwarnung'),
  (6, 2, 'no warning',                        'no warning',                             'no warning');

-- -------------------------------------------------------------------------------------
-- Shops (ShopRepository; ShopTranslation hat nur ShopId und SpracheId)
--   2 Umweltplakette, 30 Crit'Air, 37 Umweltpickerl, 44 Ecosticker,
--   91 Registrierung Belgien, 126 Distintivo Ambiental
-- -------------------------------------------------------------------------------------
INSERT INTO Shop (Id) VALUES (2), (30), (37), (44), (91), (126);

INSERT INTO ShopTranslation (ShopId, SpracheId) VALUES
  (  2, 1), (  2, 2),
  ( 30, 1), ( 30, 2),
  ( 37, 1), ( 37, 2),
  ( 44, 1), ( 44, 2),
  ( 91, 1), ( 91, 2),
  (126, 1), (126, 2);

-- -------------------------------------------------------------------------------------
-- Zonen
-- Deutschland: 601-606 sind frei gewählte Ids (allgemeine Grüne-Plakette-Regel,
--   DeutschlandEinfahrstatusProvider.CheckGrüneZonen); 98 = Ruhrgebiet mit Teilgebieten
--   754/783/792 (werden auf der Karte nicht gezeichnet, haben kein KML).
-- Frankreich: 3 Paris, 3657 Marseille, 1886 Lyon (zentral), 29 Straßburg (eigene Regeln
--   im FrankreichEinfahrstatusProvider); 3700 = ZPA Île-de-France (frei gewählt, ZPA-Regel).
-- Belgien: 425 Antwerpen, 426 Brüssel, 427 Gent (BelgienEinfahrstatusProvider).
-- InkraftSeit = Tag des ersten Inkrafttretens als Ticks (Datum im Kommentar).
-- Bounding Box = Min/Max der Koordinaten in AssetSources/kml/<KML>.
-- -------------------------------------------------------------------------------------
INSERT INTO Zone (Id, LandId, ElternzoneId, KML, MinLatitude, MaxLatitude, MinLongitude, MaxLongitude, Bild, InkraftSeit) VALUES
  -- Deutschland
  ( 601, 54, NULL, 'berlin.kml',     52.4673, 52.5491, 13.2833, 13.4755, 'DeutschlandDetailBerlin',       633347424000000000),  -- 01.01.2008
  ( 602, 54, NULL, 'muenchen.kml',   48.1100, 48.1780, 11.5230, 11.6175, 'DeutschlandDetailMuenchen',     633584160000000000),  -- 01.10.2008
  ( 603, 54, NULL, 'stuttgart.kml',  48.6920, 48.8660,  9.0390,  9.3160, 'DeutschlandDetailStuttgart',    633399264000000000),  -- 01.03.2008
  ( 604, 54, NULL, 'koeln.kml',      50.9000, 50.9900,  6.8650,  7.0550, 'DeutschlandDetailKoeln',        633347424000000000),  -- 01.01.2008
  ( 605, 54, NULL, 'frankfurt.kml',  50.0660, 50.1720,  8.6000,  8.7300, 'DeutschlandDetailFrankfurt',    633584160000000000),  -- 01.10.2008
  ( 606, 54, NULL, 'hannover.kml',   52.3330, 52.4210,  9.6600,  9.8120, 'DeutschlandDetailHannover',     633347424000000000),  -- 01.01.2008
  (  98, 54, NULL, 'ruhrgebiet.kml', 51.3800, 51.6100,  6.7300,  7.5500, 'DeutschlandDetailRuhrgebiet',   634609728000000000),  -- 01.01.2012
  ( 754, 54,   98, NULL,             51.4000, 51.4900,  6.9400,  7.1000, 'DeutschlandDetailRuhrgebiet',   634609728000000000),  -- 01.01.2012
  ( 783, 54,   98, NULL,             51.4600, 51.5600,  7.3800,  7.5500, 'DeutschlandDetailRuhrgebiet',   634609728000000000),  -- 01.01.2012
  ( 792, 54,   98, NULL,             51.4400, 51.5200,  7.1500,  7.3200, 'DeutschlandDetailRuhrgebiet',   634609728000000000),  -- 01.01.2012
  -- Frankreich
  (   3, 72, NULL, 'paris.kml',      48.8175, 48.8990,  2.2570,  2.4115, 'FrankreichDetailParisZCR',      635766624000000000),  -- 01.09.2015
  (3657, 72, NULL, 'marseille.kml',  43.2720, 43.3230,  5.3550,  5.4100, 'FrankreichDetailMarseilleZPA',  637975872000000000),  -- 01.09.2022
  (1886, 72, NULL, 'lyon.kml',       45.7080, 45.7920,  4.7900,  4.9100, 'FrankreichDetailLyonZFE',       637134336000000000),  -- 01.01.2020
  (  29, 72, NULL, 'strasbourg.kml', 48.4800, 48.6800,  7.6200,  7.8200, 'FrankreichDetailStrasbourgZFE', 637765920000000000),  -- 01.01.2022
  (3700, 72, NULL, 'paris_zpa.kml',  48.7600, 48.9400,  2.1700,  2.4900, 'FrankreichDetailParisZPA',      636201216000000000),  -- 16.01.2017
  -- Belgien
  ( 425, 20, NULL, 'antwerpen.kml',  51.1800, 51.2450,  4.3600,  4.4450, 'BelgienDetailAntwerpen',        636215040000000000),  -- 01.02.2017
  ( 426, 20, NULL, 'bruxelles.kml',  50.7650, 50.9140,  4.2450,  4.4800, 'BelgienDetailBruessel',         636503616000000000),  -- 01.01.2018
  ( 427, 20, NULL, 'gent.kml',       51.0360, 51.0680,  3.6980,  3.7480, 'BelgienDetailGent',             637134336000000000);  -- 01.01.2020

-- Titel und Erklärung. Erklärung darf das Markup der App nutzen:
-- <b>, <i>, <a href="…">, <sub>, <color name="green|red|orange|blue|grey">…</color>
INSERT INTO ZoneTranslation (ZoneId, SpracheId, Titel, "Erklärung") VALUES
  -- ---------- Berlin ----------
  (601, 1, 'Berlin',
'Die Umweltzone Berlin umfasst die Innenstadt innerhalb des S-Bahn-Rings (rund 88 km²).
Einfahren dürfen nur Fahrzeuge mit <color name="green"><b>grüner Plakette</b></color>.

<b>In Kraft seit:</b> 01.01.2008, nur grüne Plakette seit 01.01.2010.

Die grüne Plakette erhalten Diesel ab Euro 4 (oder Euro 3 mit Partikelfilter) und Benziner mit geregeltem Katalysator (ab Euro 1). Ausgenommen sind u. a. Krafträder, land- und forstwirtschaftliche Zugmaschinen, Kranken- und Polizeifahrzeuge sowie Oldtimer mit H-Kennzeichen.'),
  (601, 2, 'Berlin',
'The Berlin low emission zone covers the city centre inside the S-Bahn ring line (about 88 km²).
Only vehicles with a <color name="green"><b>green sticker</b></color> may enter.

<b>In force since:</b> 1 January 2008, green sticker only since 1 January 2010.

Diesel vehicles from Euro 4 (or Euro 3 with particulate filter) and petrol vehicles with a regulated catalytic converter (Euro 1 and later) get the green sticker. Exempt are, among others, motorcycles, agricultural and forestry tractors, ambulances and police vehicles, and historic vehicles with an H number plate.'),
  -- ---------- München ----------
  (602, 1, 'München',
'Die Umweltzone München umfasst das Gebiet innerhalb des Mittleren Rings; der Ring selbst gehört nicht dazu.
Einfahren dürfen nur Fahrzeuge mit <color name="green"><b>grüner Plakette</b></color>.

<b>In Kraft seit:</b> 01.10.2008, nur grüne Plakette seit 01.10.2012.'),
  (602, 2, 'Munich',
'The Munich low emission zone covers the area inside the Mittlerer Ring; the ring road itself is not part of it.
Only vehicles with a <color name="green"><b>green sticker</b></color> may enter.

<b>In force since:</b> 1 October 2008, green sticker only since 1 October 2012.'),
  -- ---------- Stuttgart ----------
  (603, 1, 'Stuttgart',
'Die Umweltzone Stuttgart umfasst das gesamte Stadtgebiet.
Einfahren dürfen nur Fahrzeuge mit <color name="green"><b>grüner Plakette</b></color>.

<b>In Kraft seit:</b> 01.03.2008, nur grüne Plakette seit 01.01.2012.
Für ältere Diesel gelten in Stuttgart zusätzlich eigene Fahrverbote (eigene Zonen).'),
  (603, 2, 'Stuttgart',
'The Stuttgart low emission zone covers the whole city area.
Only vehicles with a <color name="green"><b>green sticker</b></color> may enter.

<b>In force since:</b> 1 March 2008, green sticker only since 1 January 2012.
Older diesel vehicles are subject to additional bans in Stuttgart (separate zones).'),
  -- ---------- Köln ----------
  (604, 1, 'Köln',
'Die Umweltzone Köln umfasst große Teile des Stadtgebiets links des Rheins sowie Deutz, Kalk und Mülheim rechts des Rheins.
Einfahren dürfen nur Fahrzeuge mit <color name="green"><b>grüner Plakette</b></color>.

<b>In Kraft seit:</b> 01.01.2008 (seitdem mehrfach erweitert).'),
  (604, 2, 'Cologne',
'The Cologne low emission zone covers large parts of the city on the left bank of the Rhine as well as Deutz, Kalk and Mülheim on the right bank.
Only vehicles with a <color name="green"><b>green sticker</b></color> may enter.

<b>In force since:</b> 1 January 2008 (extended several times since).'),
  -- ---------- Frankfurt ----------
  (605, 1, 'Frankfurt am Main',
'Die Umweltzone Frankfurt am Main umfasst das Gebiet innerhalb des Autobahnrings aus A5, A3 und A661; die Autobahnen selbst sind frei.
Einfahren dürfen nur Fahrzeuge mit <color name="green"><b>grüner Plakette</b></color>.

<b>In Kraft seit:</b> 01.10.2008, nur grüne Plakette seit 01.01.2012.'),
  (605, 2, 'Frankfurt am Main',
'The Frankfurt am Main low emission zone covers the area inside the motorway ring formed by the A5, A3 and A661; the motorways themselves are not part of it.
Only vehicles with a <color name="green"><b>green sticker</b></color> may enter.

<b>In force since:</b> 1 October 2008, green sticker only since 1 January 2012.'),
  -- ---------- Hannover ----------
  (606, 1, 'Hannover',
'Die Umweltzone Hannover umfasst das Gebiet innerhalb des Schnellwegrings (Westschnellweg, Messeschnellweg, Südschnellweg).
Einfahren dürfen nur Fahrzeuge mit <color name="green"><b>grüner Plakette</b></color>.

<b>In Kraft seit:</b> 01.01.2008, nur grüne Plakette seit 01.01.2010.'),
  (606, 2, 'Hanover',
'The Hanover low emission zone covers the area inside the ring of expressways (Westschnellweg, Messeschnellweg, Südschnellweg).
Only vehicles with a <color name="green"><b>green sticker</b></color> may enter.

<b>In force since:</b> 1 January 2008, green sticker only since 1 January 2010.'),
  -- ---------- Ruhrgebiet ----------
  (98, 1, 'Ruhrgebiet',
'Die Umweltzone Ruhrgebiet ist eine zusammenhängende Zone von Duisburg bis Dortmund, zu der Teile mehrerer Städte gehören (u. a. Essen, Bochum, Dortmund, Oberhausen, Mülheim an der Ruhr, Bottrop, Gelsenkirchen, Gladbeck, Herne, Recklinghausen).
Einfahren dürfen nur Fahrzeuge mit <color name="green"><b>grüner Plakette</b></color>.

<b>In Kraft seit:</b> 01.01.2012 (zuvor einzelne Umweltzonen seit 01.10.2008), nur grüne Plakette seit 01.07.2014.
Die Autobahnen sind von der Umweltzone ausgenommen.'),
  (98, 2, 'Ruhr area',
'The Ruhr area low emission zone is one contiguous zone from Duisburg to Dortmund, made up of parts of several cities (among others Essen, Bochum, Dortmund, Oberhausen, Mülheim an der Ruhr, Bottrop, Gelsenkirchen, Gladbeck, Herne, Recklinghausen).
Only vehicles with a <color name="green"><b>green sticker</b></color> may enter.

<b>In force since:</b> 1 January 2012 (separate zones since 1 October 2008), green sticker only since 1 July 2014.
Motorways are not part of the zone.'),
  (754, 1, 'Ruhrgebiet: Essen',
'Teilgebiet der Umweltzone Ruhrgebiet in Essen. Es gelten die Regeln der Umweltzone Ruhrgebiet: nur mit <color name="green"><b>grüner Plakette</b></color>.'),
  (754, 2, 'Ruhr area: Essen',
'Part of the Ruhr area low emission zone in Essen. The rules of the Ruhr area zone apply: <color name="green"><b>green sticker</b></color> only.'),
  (783, 1, 'Ruhrgebiet: Dortmund',
'Teilgebiet der Umweltzone Ruhrgebiet in Dortmund. Es gelten die Regeln der Umweltzone Ruhrgebiet: nur mit <color name="green"><b>grüner Plakette</b></color>.'),
  (783, 2, 'Ruhr area: Dortmund',
'Part of the Ruhr area low emission zone in Dortmund. The rules of the Ruhr area zone apply: <color name="green"><b>green sticker</b></color> only.'),
  (792, 1, 'Ruhrgebiet: Bochum',
'Teilgebiet der Umweltzone Ruhrgebiet in Bochum. Es gelten die Regeln der Umweltzone Ruhrgebiet: nur mit <color name="green"><b>grüner Plakette</b></color>.'),
  (792, 2, 'Ruhr area: Bochum',
'Part of the Ruhr area low emission zone in Bochum. The rules of the Ruhr area zone apply: <color name="green"><b>green sticker</b></color> only.'),
  -- ---------- Paris ----------
  (3, 1, 'Paris – ZFE Grand Paris',
'Die Umweltzone (<i>zone à faibles émissions</i>, ZFE) von Paris umfasst die Stadt innerhalb des Boulevard périphérique; der Périphérique und die Wälder von Boulogne und Vincennes sind ausgenommen. Sie ist Teil der ZFE der Métropole du Grand Paris.
Die Einfahrt hängt von der <b>Crit''Air-Vignette</b> ab. Die Verbote gelten für Pkw und Krafträder montags bis freitags von 8 bis 20 Uhr, für Busse und Lkw täglich von 8 bis 20 Uhr.

<b>In Kraft seit:</b> 01.09.2015 (als ZCR), Crit''Air-Pflicht seit 16.01.2017.
Vignette: <a href="https://www.certificat-air.gouv.fr">certificat-air.gouv.fr</a>'),
  (3, 2, 'Paris – Greater Paris LEZ (ZFE)',
'The Paris low emission zone (<i>zone à faibles émissions</i>, ZFE) covers the city inside the Boulevard périphérique; the Périphérique itself and the Bois de Boulogne and Bois de Vincennes are excluded. It is part of the ZFE of the Métropole du Grand Paris.
Access depends on the <b>Crit''Air sticker</b>. The bans apply to cars and motorcycles Monday to Friday from 8 am to 8 pm, to buses and lorries every day from 8 am to 8 pm.

<b>In force since:</b> 1 September 2015 (as ZCR), Crit''Air sticker required since 16 January 2017.
Sticker: <a href="https://www.certificat-air.gouv.fr">certificat-air.gouv.fr</a>'),
  -- ---------- Marseille ----------
  (3657, 1, 'Marseille ZFE',
'Die Umweltzone (ZFE) von Marseille umfasst die Innenstadt innerhalb von A7, L2, Boulevard Sakakini, Boulevard Rabatau und Prado.
Die Einfahrt hängt von der <b>Crit''Air-Vignette</b> ab. Verboten sind seit 01.09.2022 Fahrzeuge mit Crit''Air 5 oder ohne Vignette, seit 01.09.2023 auch Crit''Air 4 und seit 01.09.2024 auch Crit''Air 3.

<b>In Kraft seit:</b> 01.09.2022.
Vignette: <a href="https://www.certificat-air.gouv.fr">certificat-air.gouv.fr</a>'),
  (3657, 2, 'Marseille LEZ (ZFE)',
'The Marseille low emission zone (ZFE) covers the city centre inside the A7, L2, Boulevard Sakakini, Boulevard Rabatau and Prado.
Access depends on the <b>Crit''Air sticker</b>. Banned are vehicles with Crit''Air 5 or without a sticker since 1 September 2022, Crit''Air 4 since 1 September 2023 and Crit''Air 3 since 1 September 2024.

<b>In force since:</b> 1 September 2022.
Sticker: <a href="https://www.certificat-air.gouv.fr">certificat-air.gouv.fr</a>'),
  -- ---------- Lyon ----------
  (1886, 1, 'Lyon ZFE (zentral)',
'Der zentrale Bereich der Umweltzone (ZFE) der Métropole de Lyon umfasst Lyon (ohne Teile des 9. Arrondissements), Villeurbanne und Teile von Caluire-et-Cuire, Bron und Vénissieux innerhalb des Boulevard périphérique.
Die Einfahrt hängt von der <b>Crit''Air-Vignette</b> ab: seit 2020 für Nutzfahrzeuge, seit 01.09.2022 auch für Pkw und Krafträder.

<b>In Kraft seit:</b> 01.01.2020.
Vignette: <a href="https://www.certificat-air.gouv.fr">certificat-air.gouv.fr</a>'),
  (1886, 2, 'Lyon LEZ (central)',
'The central area of the low emission zone (ZFE) of the Métropole de Lyon covers Lyon (without parts of the 9th arrondissement), Villeurbanne and parts of Caluire-et-Cuire, Bron and Vénissieux inside the Boulevard périphérique.
Access depends on the <b>Crit''Air sticker</b>: since 2020 for goods vehicles, since 1 September 2022 also for cars and motorcycles.

<b>In force since:</b> 1 January 2020.
Sticker: <a href="https://www.certificat-air.gouv.fr">certificat-air.gouv.fr</a>'),
  -- ---------- Straßburg ----------
  (29, 1, 'Straßburg ZFE',
'Die Umweltzone (ZFE) der Eurométropole de Strasbourg umfasst das Gebiet ihrer 33 Gemeinden.
Die Einfahrt hängt von der <b>Crit''Air-Vignette</b> ab; die Anforderungen werden schrittweise verschärft.

<b>In Kraft seit:</b> 01.01.2022.
Vignette: <a href="https://www.certificat-air.gouv.fr">certificat-air.gouv.fr</a>'),
  (29, 2, 'Strasbourg LEZ (ZFE)',
'The low emission zone (ZFE) of the Eurométropole de Strasbourg covers the area of its 33 municipalities.
Access depends on the <b>Crit''Air sticker</b>; the requirements are tightened step by step.

<b>In force since:</b> 1 January 2022.
Sticker: <a href="https://www.certificat-air.gouv.fr">certificat-air.gouv.fr</a>'),
  -- ---------- ZPA Île-de-France ----------
  (3700, 1, 'Paris ZPA (innerhalb der A86)',
'Luftschutzzone (<i>zone de protection de l''air</i>, ZPA) der Île-de-France: das Gebiet innerhalb der A86 (die A86 selbst ausgenommen).
Außerhalb von Schadstoffepisoden ist die Einfahrt frei. Bei einer Schadstoffspitze kann der Präfekt eine <b>circulation différenciée</b> anordnen; dann dürfen nur Fahrzeuge mit bestimmten <b>Crit''Air-Vignetten</b> fahren.

<b>In Kraft seit:</b> 16.01.2017.'),
  (3700, 2, 'Paris ZPA (inside the A86)',
'Air protection zone (<i>zone de protection de l''air</i>, ZPA) of the Île-de-France: the area inside the A86 (the A86 itself excluded).
Outside pollution episodes entry is free. During a pollution peak the prefect may order <b>circulation différenciée</b>; then only vehicles with certain <b>Crit''Air stickers</b> may drive.

<b>In force since:</b> 16 January 2017.'),
  -- ---------- Antwerpen ----------
  (425, 1, 'Antwerpen LEZ',
'Die Umweltzone (<i>lage-emissiezone</i>, LEZ) Antwerpen umfasst die Stadt innerhalb des Rings R1 sowie Linkeroever; der Ring selbst ist frei.
Es gibt keine Plakette: die Einfahrt hängt von Euronorm und Kraftstoff ab. Im Ausland zugelassene Fahrzeuge müssen vor der ersten Einfahrt <b>registriert</b> werden (kostenlos, gilt auch für Gent).

<b>In Kraft seit:</b> 01.02.2017.
Info: <a href="https://www.slimnaarantwerpen.be">slimnaarantwerpen.be</a>'),
  (425, 2, 'Antwerp LEZ',
'The Antwerp low emission zone (<i>lage-emissiezone</i>, LEZ) covers the city inside the R1 ring road and Linkeroever; the ring road itself is not part of it.
There is no sticker: access depends on the Euro standard and the fuel. Vehicles registered abroad must be <b>registered</b> before entering for the first time (free of charge, also valid for Ghent).

<b>In force since:</b> 1 February 2017.
Info: <a href="https://www.slimnaarantwerpen.be">slimnaarantwerpen.be</a>'),
  -- ---------- Brüssel ----------
  (426, 1, 'Brüssel LEZ',
'Die Umweltzone (LEZ) Brüssel umfasst die gesamte Region Brüssel-Hauptstadt mit ihren 19 Gemeinden.
Es gibt keine Plakette: die Einfahrt hängt von Euronorm und Kraftstoff ab. Im Ausland zugelassene Fahrzeuge müssen vor der Einfahrt <b>registriert</b> werden (kostenlos).

<b>In Kraft seit:</b> 01.01.2018.
Info: <a href="https://www.lez.brussels">lez.brussels</a>'),
  (426, 2, 'Brussels LEZ',
'The Brussels low emission zone (LEZ) covers the whole Brussels-Capital Region with its 19 municipalities.
There is no sticker: access depends on the Euro standard and the fuel. Vehicles registered abroad must be <b>registered</b> before entering (free of charge).

<b>In force since:</b> 1 January 2018.
Info: <a href="https://www.lez.brussels">lez.brussels</a>'),
  -- ---------- Gent ----------
  (427, 1, 'Gent LEZ',
'Die Umweltzone (LEZ) Gent umfasst die Innenstadt innerhalb des Stadtrings R40; der R40 selbst ist frei.
Es gibt keine Plakette: die Einfahrt hängt von Euronorm und Kraftstoff ab. Im Ausland zugelassene Fahrzeuge müssen vor der ersten Einfahrt <b>registriert</b> werden (kostenlos, gilt auch für Antwerpen).

<b>In Kraft seit:</b> 01.01.2020.'),
  (427, 2, 'Ghent LEZ',
'The Ghent low emission zone (LEZ) covers the city centre inside the R40 ring road; the R40 itself is not part of it.
There is no sticker: access depends on the Euro standard and the fuel. Vehicles registered abroad must be <b>registered</b> before entering for the first time (free of charge, also valid for Antwerp).

<b>In force since:</b> 1 January 2020.');

-- Plaketten je Zone: deutsche Zonen die Umweltplakette, französische Zonen Crit'Air,
-- belgische Zonen keine (dort zählt die Registrierung)
INSERT INTO ZonePlaketteMap (ZoneId, PlaketteId) VALUES
  ( 601, 1), ( 601, 2), ( 601, 3), ( 601, 22),
  ( 602, 1), ( 602, 2), ( 602, 3), ( 602, 22),
  ( 603, 1), ( 603, 2), ( 603, 3), ( 603, 22),
  ( 604, 1), ( 604, 2), ( 604, 3), ( 604, 22),
  ( 605, 1), ( 605, 2), ( 605, 3), ( 605, 22),
  ( 606, 1), ( 606, 2), ( 606, 3), ( 606, 22),
  (  98, 1), (  98, 2), (  98, 3), (  98, 22),
  ( 754, 1), ( 754, 2), ( 754, 3), ( 754, 22),
  ( 783, 1), ( 783, 2), ( 783, 3), ( 783, 22),
  ( 792, 1), ( 792, 2), ( 792, 3), ( 792, 22),
  (   3, 12), (   3, 13), (   3, 14), (   3, 15), (   3, 16), (   3, 17), (   3, 21),
  (3657, 12), (3657, 13), (3657, 14), (3657, 15), (3657, 16), (3657, 17), (3657, 21),
  (1886, 12), (1886, 13), (1886, 14), (1886, 15), (1886, 16), (1886, 17), (1886, 21),
  (  29, 12), (  29, 13), (  29, 14), (  29, 15), (  29, 16), (  29, 17), (  29, 21),
  (3700, 12), (3700, 13), (3700, 14), (3700, 15), (3700, 16), (3700, 17), (3700, 21);

-- -------------------------------------------------------------------------------------
-- ZonenmeldungZeitlich und Zonenvorwarnung: nur die Tabellen, die Zeilen kommen vom Server.
-- -------------------------------------------------------------------------------------

COMMIT;
