-- The navimat schema: the tables and columns the library reads and writes.
SET search_path = dbo, public;

CREATE TABLE settings (
	settings_id uuid PRIMARY KEY,
	settings_name text NOT NULL UNIQUE,
	settings_value text
);

CREATE TABLE land (
	land_id uuid PRIMARY KEY,
	land_kurzbez text NOT NULL,
	land_bezeichnung text NOT NULL,
	land_bezeichnung_en text NOT NULL
);

CREATE TABLE norm (
	norm_id uuid PRIMARY KEY,
	norm_bezeichnung text NOT NULL,
	norm_titel text,
	norm_titel_en text,
	norm_hinweis text,
	norm_hinweis_en text,
	norm_ausgabe text,
	norm_status text NOT NULL DEFAULT 'G',
	norm_prio integer NOT NULL DEFAULT 0,
	norm_land_id uuid REFERENCES land
);

CREATE TABLE lwerk (
	lwerk_id uuid PRIMARY KEY,
	lwerk_bezeichnung text NOT NULL,
	lwerk_status text NOT NULL DEFAULT 'G',
	lwerk_land_id uuid REFERENCES land
);

-- Comparison materials: one number for the materials that are the same steel.
CREATE TABLE vgl (
	vgl_id uuid PRIMARY KEY,
	vgl_nummer text NOT NULL
);

CREATE TABLE anly (
	anly_id uuid PRIMARY KEY,
	anly_c1 numeric, anly_c2 numeric, anly_si1 numeric, anly_si2 numeric,
	anly_mn1 numeric, anly_mn2 numeric, anly_p1 numeric, anly_p2 numeric,
	anly_s1 numeric, anly_s2 numeric, anly_cr1 numeric, anly_cr2 numeric,
	anly_mo1 numeric, anly_mo2 numeric, anly_ni1 numeric, anly_ni2 numeric,
	anly_w1 numeric, anly_w2 numeric, anly_v1 numeric, anly_v2 numeric,
	anly_co1 numeric, anly_co2 numeric, anly_ti1 numeric, anly_ti2 numeric,
	anly_cu1 numeric, anly_cu2 numeric, anly_al1 numeric, anly_al2 numeric,
	anly_nb1 numeric, anly_nb2 numeric, anly_b1 numeric, anly_b2 numeric,
	anly_info text,
	anly_info_en text,
	anly_basis text,
	anly_caequimin numeric,
	anly_caequimax numeric
);

-- A material from a standard (wks_norm_id) or from a supplier (wks_lwerk_id). wks_analyse:
-- 1 none, 2 its own analysis, 3 the analysis of another material (wks_anly_id).
CREATE TABLE wks (
	wks_id uuid PRIMARY KEY,
	wks_nummer text NOT NULL DEFAULT '',
	wks_name text NOT NULL DEFAULT '',
	wks_status text NOT NULL DEFAULT 'G',
	wks_analyse integer NOT NULL DEFAULT 1,
	wks_anly_id uuid REFERENCES anly,
	wks_vgl_id uuid REFERENCES vgl,
	wks_norm_id uuid REFERENCES norm,
	wks_lwerk_id uuid REFERENCES lwerk
);

-- Material groups of a comparison material.
CREATE TABLE wksgrp (
	wksgrp_id uuid PRIMARY KEY,
	wksgrp_name text NOT NULL,
	wksgrp_name_en text NOT NULL
);

CREATE TABLE vgl_wksgrp (
	vgl_id uuid NOT NULL REFERENCES vgl,
	wksgrp_id uuid NOT NULL REFERENCES wksgrp,
	PRIMARY KEY (vgl_id, wksgrp_id)
);

-- Sources of the user's own data.
CREATE TABLE que (
	que_id uuid PRIMARY KEY,
	que_name text,
	que_name_en text,
	que_status text NOT NULL DEFAULT 'G',
	que_nummer integer NOT NULL,
	que_meldavel boolean NOT NULL DEFAULT false
);

-- The comparison material's group names, comma-separated, in the data language ('' or '_en').
CREATE FUNCTION ListWksGrpByVglId(vglid uuid, lang text) RETURNS text
	LANGUAGE sql STABLE AS $$
	SELECT string_agg(CASE WHEN lang = '_en' THEN g.wksgrp_name_en ELSE g.wksgrp_name END, ', '
		ORDER BY CASE WHEN lang = '_en' THEN g.wksgrp_name_en ELSE g.wksgrp_name END)
	FROM vgl_wksgrp v JOIN wksgrp g ON g.wksgrp_id = v.wksgrp_id
	WHERE v.vgl_id = vglid
$$;

-- The same with the id as text, as the library passes a row's value; '' is no comparison id, like NULL (no groups).
CREATE FUNCTION ListWksGrpByVglId(vglid text, lang text) RETURNS text
	LANGUAGE sql STABLE AS $$
	SELECT dbo.ListWksGrpByVglId(NULLIF(vglid, '')::uuid, lang)
$$;
