-- EuroU2Backoffice: the URL aliases of the V6 backoffice, read by com.dranelio.url.v6
-- (ReferenceFactory) on com.dranelio.data.Database.EuroU2Backoffice to find an alias id from its
-- URL name.
CREATE DATABASE IF NOT EXISTS EuroU2Backoffice CHARACTER SET utf8mb4;
USE EuroU2Backoffice;

CREATE TABLE URL_ALIAS (
    URL_ID INT NOT NULL PRIMARY KEY,
    URL_URLNAME_CH VARCHAR(200) NOT NULL,
    URL_NAME_CH VARCHAR(200) NOT NULL,
    UNIQUE KEY (URL_URLNAME_CH));

CREATE PROCEDURE PS_URL_ALIAS_BY_URLNAME(IN URL_URLNAME_CH VARCHAR(200))
    SELECT a.URL_ID AS ID FROM URL_ALIAS a WHERE a.URL_URLNAME_CH = URL_URLNAME_CH;
