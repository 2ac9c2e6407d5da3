-- The example's sample rows: two countries, a standard, a supplier, three materials and a source.
SET search_path = dbo, public;
TRUNCATE settings, vgl_wksgrp, wksgrp, wks, anly, vgl, norm, lwerk, land, que CASCADE;
INSERT INTO settings VALUES ('5a1c0000-0000-4000-8000-000000000001', 'Copyright', '2026 Beispiel');
INSERT INTO land VALUES
	('5a1c0000-0000-4000-8000-000000000010', 'D', 'Deutschland', 'Germany'),
	('5a1c0000-0000-4000-8000-000000000011', 'S', 'Schweden', 'Sweden');
INSERT INTO norm (norm_id, norm_bezeichnung, norm_titel, norm_titel_en, norm_status, norm_land_id) VALUES
	('5a1c0000-0000-4000-8000-000000000020', 'EN 10025-2', 'Warmgewalzte Erzeugnisse aus Baustählen', 'Hot rolled products of structural steels', 'G', '5a1c0000-0000-4000-8000-000000000010'),
	('5a1c0000-0000-4000-8000-000000000021', 'DIN 17100', 'Allgemeine Baustähle', 'General structural steels', 'U', '5a1c0000-0000-4000-8000-000000000010');
INSERT INTO lwerk VALUES ('5a1c0000-0000-4000-8000-000000000030', 'Nordstahl AB', 'G', '5a1c0000-0000-4000-8000-000000000011');
INSERT INTO vgl VALUES ('5a1c0000-0000-4000-8000-000000000040', '1.0038'), ('5a1c0000-0000-4000-8000-000000000041', '1.0570');
INSERT INTO wksgrp VALUES ('5a1c0000-0000-4000-8000-000000000050', 'Baustahl', 'Structural steel');
INSERT INTO vgl_wksgrp VALUES ('5a1c0000-0000-4000-8000-000000000040', '5a1c0000-0000-4000-8000-000000000050');
INSERT INTO wks (wks_id, wks_nummer, wks_name, wks_status, wks_vgl_id, wks_norm_id, wks_lwerk_id) VALUES
	('5a1c0000-0000-4000-8000-000000000060', '1.0038', 'S235JR', 'G', '5a1c0000-0000-4000-8000-000000000040', '5a1c0000-0000-4000-8000-000000000020', NULL),
	('5a1c0000-0000-4000-8000-000000000061', '1.0570', 'St 52-3', 'U', '5a1c0000-0000-4000-8000-000000000041', '5a1c0000-0000-4000-8000-000000000021', NULL),
	('5a1c0000-0000-4000-8000-000000000062', '', 'Nordplate 355', 'G', '5a1c0000-0000-4000-8000-000000000041', NULL, '5a1c0000-0000-4000-8000-000000000030');
INSERT INTO que VALUES ('5a1c0000-0000-4000-8000-000000000070', 'Werksprüfung', 'Works test', 'G', 1, false);
