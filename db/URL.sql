-- URL: the entity symbols of the V6 URL scheme that com.dranelio.url.v6 (EntitySymbolFactory)
-- reads on com.dranelio.data.Database.URL, one row per entity type (ZSYM_ID:
-- com.dranelio.enums.TypeNu) and language (LAN_ID: com.dranelio.enums.Language, -1 = any).
-- ZSYM_FRAGMENT_TYPE_NU: 1 = page key (encoded in the page name), 2 = content key (a path
-- fragment). Patterns hold {ngram}, {id}, {u} (URL name), {n} (name), {un}, {prefix}.
CREATE DATABASE IF NOT EXISTS URL CHARACTER SET utf8mb4;
USE URL;

CREATE TABLE V6_ENTITY_SYMBOL (
    ZSYM_ID SMALLINT NOT NULL,
    LAN_ID INT NOT NULL,
    ZSYM_NAME_CH VARCHAR(100) NOT NULL,
    ZSYM_QUERYNAME_CH VARCHAR(50) NULL,
    ZSYM_NGRAM_CH VARCHAR(10) NULL,
    ZSYM_FRAGMENT_TYPE_NU SMALLINT NOT NULL,
    ZSYM_FRAGMENT_PATTERN_CH VARCHAR(200) NOT NULL,
    ZSYM_GRAMMAR_PATTERN_CH VARCHAR(200) NULL,
    PRIMARY KEY (ZSYM_ID, LAN_ID));

CREATE PROCEDURE V6PS_ENTITY_SYMBOLS()
    SELECT ZSYM_ID, LAN_ID, ZSYM_NAME_CH, ZSYM_QUERYNAME_CH, ZSYM_NGRAM_CH, ZSYM_FRAGMENT_TYPE_NU,
           ZSYM_FRAGMENT_PATTERN_CH, ZSYM_GRAMMAR_PATTERN_CH
    FROM V6_ENTITY_SYMBOL ORDER BY ZSYM_ID, LAN_ID;
