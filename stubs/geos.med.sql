-- Stand-in for the database MNAV\geos.med of a GoPal navigation device: the tables and columns
-- that GPOM reads and writes, and the rows of a device in use: one track in its folder.
-- Types as GPOM uses them: lists 101 folder, 120 route, 130 track, 140 geocache;
-- points 10 waypoint, 20 and 70 route, 30 track, 40 geocache.
CREATE TABLE lists (id INTEGER PRIMARY KEY AUTOINCREMENT, pid INTEGER, typ INTEGER, name TEXT, desc TEXT, email TEXT, keywords TEXT, time TEXT, sym TEXT, flags INTEGER);
CREATE TABLE points (id INTEGER PRIMARY KEY AUTOINCREMENT, listid INTEGER, typ INTEGER, lat REAL, lon REAL, ele REAL, name TEXT, time TEXT, desc TEXT, sym TEXT, url TEXT, urlname TEXT, type TEXT, status INTEGER, trkseg INTEGER, ord INTEGER, hr INTEGER, cad INTEGER, ext INTEGER);
CREATE TABLE geocaches (id INTEGER PRIMARY KEY AUTOINCREMENT, pointid INTEGER, cacheid INTEGER, name TEXT, placedby TEXT, ownerid INTEGER, ownername TEXT, type TEXT, container TEXT, difficulty TEXT, terrain TEXT, description TEXT, hints TEXT, found INTEGER, oc_awe INTEGER, oc_diff INTEGER, oc_size INTEGER, oc_terr INTEGER);
CREATE TABLE geocachelogs (id INTEGER PRIMARY KEY AUTOINCREMENT, pointid INTEGER, cacheid INTEGER, logid INTEGER, time TEXT, type TEXT, finderid INTEGER, findername TEXT, findertext TEXT);
CREATE TABLE geocacheformula (id INTEGER PRIMARY KEY AUTOINCREMENT, pointid INTEGER, formula TEXT);
CREATE TABLE history (id INTEGER PRIMARY KEY AUTOINCREMENT, geoid INTEGER, time TEXT);
INSERT INTO lists (pid, typ, name, desc, flags) VALUES (0, 101, 'Tracks', '', 0);
INSERT INTO lists (pid, typ, name, desc, flags) VALUES (1, 130, 'Morgenlauf', '', 0);
INSERT INTO points (listid, typ, lat, lon, ele, name) VALUES (2, 30, 52.5, 13.25, 34, '');
INSERT INTO points (listid, typ, lat, lon, ele, name) VALUES (2, 30, 52.6, 13.3, 36, '');
