-- ESPORT database: the schema that the mapping models name.
CREATE SCHEMA IF NOT EXISTS dbo;
