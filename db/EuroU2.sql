-- EuroU2: the V6 URL grammar tree that com.dranelio.url.v6 (Grammar) reads on
-- com.dranelio.data.Database.EuroU2. Each node decodes one entity type (TYPE_NU:
-- com.dranelio.enums.TypeNu) from the path; a node without parent is a top-level node.
CREATE DATABASE IF NOT EXISTS EuroU2 CHARACTER SET utf8mb4;
USE EuroU2;

CREATE TABLE V6_ENTITY_GRAMMAR (
    ID INT NOT NULL PRIMARY KEY,
    TYPE_NU SMALLINT NOT NULL,
    ZGRA_PARENT_GRA_ID INT NULL,
    ZGRA_IS_TERMINAL_BL TINYINT(1) NOT NULL);

CREATE PROCEDURE V6PS_ENTITY_GRAMMAR()
    SELECT ID, TYPE_NU, ZGRA_PARENT_GRA_ID, ZGRA_IS_TERMINAL_BL FROM V6_ENTITY_GRAMMAR ORDER BY ID;
