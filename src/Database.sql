-- Game database: installed under Application.dataPath as the file ConnectDBTest opens.
CREATE TABLE CurrentTable (Scene INTEGER, Level INTEGER);
INSERT INTO CurrentTable VALUES (1, 1);
CREATE TABLE MainTable (Scene INTEGER, Level INTEGER);
INSERT INTO MainTable VALUES (1, 1), (2, 0), (3, 0);
CREATE TABLE LevelTable (Level INTEGER, Target INTEGER, Time INTEGER, Effects INTEGER, BlueShark INTEGER, BlackShark INTEGER, WhiteShark INTEGER, GainCoins INTEGER, GainDiamonds INTEGER);
INSERT INTO LevelTable VALUES
	(1, 2, 10800, 1, 2, 0, 0, 50, 1),
	(2, 4, 11700, 0, 2, 1, 1, 60, 1),
	(3, 4, 12600, 1, 2, 1, 1, 70, 1),
	(4, 4, 13500, 2, 2, 1, 1, 80, 1),
	(5, 3, 14400, 0, 2, 1, 0, 90, 2),
	(6, 5, 15300, 1, 3, 1, 1, 100, 2),
	(7, 4, 16200, 3, 3, 1, 0, 110, 2),
	(8, 5, 17100, 3, 3, 1, 1, 120, 2),
	(9, 4, 18000, 2, 3, 1, 0, 130, 2),
	(10, 5, 18900, 3, 3, 1, 1, 140, 3),
	(11, 7, 19800, 3, 4, 2, 1, 150, 3),
	(12, 7, 20700, 2, 4, 2, 1, 160, 3),
	(13, 7, 21600, 4, 4, 2, 1, 170, 3),
	(14, 7, 22500, 4, 4, 2, 1, 180, 3),
	(15, 8, 23400, 5, 4, 2, 2, 190, 4),
	(16, 9, 24300, 4, 5, 2, 2, 200, 4),
	(17, 9, 25200, 5, 5, 2, 2, 210, 4),
	(18, 9, 26100, 4, 5, 2, 2, 220, 4),
	(19, 9, 27000, 3, 5, 2, 2, 230, 4),
	(20, 9, 27900, 5, 5, 2, 2, 240, 5);
CREATE TABLE SharkTable (Level INTEGER, BlueShark INTEGER, BlackShark INTEGER, WhiteShark INTEGER);
INSERT INTO SharkTable VALUES
	(1, 3, 0, 0),
	(2, 3, 1, 1),
	(3, 3, 1, 1),
	(4, 3, 1, 1),
	(5, 3, 1, 0),
	(6, 4, 1, 1),
	(7, 4, 1, 0),
	(8, 4, 1, 1),
	(9, 4, 1, 0),
	(10, 4, 1, 1),
	(11, 5, 2, 1),
	(12, 5, 2, 1),
	(13, 5, 2, 1),
	(14, 5, 2, 1),
	(15, 5, 2, 2),
	(16, 6, 2, 2),
	(17, 6, 2, 2),
	(18, 6, 2, 2),
	(19, 6, 2, 2),
	(20, 6, 2, 2);
CREATE TABLE ShopItems (Item TEXT, UpdateLevel INTEGER, ItemId TEXT);
INSERT INTO ShopItems VALUES ('Gun', 0, 'G0'), ('Time', 0, 'T0'), ('Boat', 0, 'B0'), ('Arrow', 0, 'AR0'), ('Spear', 0, 'SP0');
CREATE TABLE StoreItems (ItemId TEXT, Coins INTEGER, Diamonds INTEGER, Value INTEGER);
INSERT INTO StoreItems VALUES
	('G0', 100, 0, 0),
	('G1', 250, 1, 1),
	('G2', 500, 2, 2),
	('G3', 0, 0, 3),
	('T0', 100, 0, 0),
	('T1', 250, 1, 1800),
	('T2', 500, 2, 3600),
	('T3', 0, 0, 5400),
	('B0', 50, 5, 0),
	('B1', 250, 1, 5),
	('B2', 500, 2, 10),
	('B3', 0, 0, 15),
	('AR0', 100, 0, 0),
	('AR1', 250, 1, 1),
	('AR2', 500, 2, 2),
	('AR3', 0, 0, 3),
	('SP0', 100, 0, 0),
	('SP1', 250, 1, 1),
	('SP2', 500, 2, 2),
	('SP3', 0, 0, 3);
CREATE TABLE Store (TotalCoins INTEGER, TotalDiamonds INTEGER);
INSERT INTO Store VALUES (200, 3);
CREATE TABLE currentItems (Item TEXT, Value REAL);
INSERT INTO currentItems VALUES ('Gun', 1.5);
