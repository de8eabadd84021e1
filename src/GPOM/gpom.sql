-- The local database gpom.db. DbWorker.write_cache reads geocaches and geocachelogs rows by
-- column index, so the column order counts; the columns it skips stay empty.
CREATE TABLE IF NOT EXISTS waypoints (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, desc TEXT, time TEXT, urlname TEXT, url TEXT, sym TEXT, type TEXT, ele TEXT, cmt TEXT, lat TEXT, lon TEXT);
CREATE TABLE IF NOT EXISTS tracks (id INTEGER PRIMARY KEY AUTOINCREMENT, created INTEGER, changed INTEGER, points TEXT, name TEXT, description TEXT);
CREATE TABLE IF NOT EXISTS geocaches (id INTEGER PRIMARY KEY AUTOINCREMENT, cacheid INTEGER, name TEXT, placedby TEXT, ownerid INTEGER, ownername TEXT, type TEXT, container TEXT, difficulty TEXT, terrain TEXT, description TEXT, hints TEXT, found INTEGER, oc_awe TEXT, oc_diff TEXT, oc_size TEXT, oc_terr TEXT, ele TEXT, lat TEXT, lon TEXT, pointname TEXT, time TEXT, desc TEXT, url TEXT, sym TEXT, urlname TEXT);
CREATE TABLE IF NOT EXISTS geocachelogs (id INTEGER PRIMARY KEY AUTOINCREMENT, cacheid INTEGER, logid INTEGER, time TEXT, type TEXT, finderid INTEGER, findername TEXT, findertext TEXT);
