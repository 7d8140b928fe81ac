-- Settings of the news module: each settings object stored whole as JSON, one row per portal
-- and one per module instance; the portals each module shares content with; the stored
-- settings-data flags that DataAccess.CheckForSettingsData reports (none on a new site).
CREATE TABLE IF NOT EXISTS LanraVexNews_PortalSettings (PortalID INTEGER PRIMARY KEY, Settings TEXT NOT NULL);
CREATE TABLE IF NOT EXISTS LanraVexNews_ModuleSettings (ModuleID INTEGER PRIMARY KEY, Settings TEXT NOT NULL);
CREATE TABLE IF NOT EXISTS LanraVexNews_PortalSharing (ModuleID INTEGER NOT NULL, PortalID INTEGER NOT NULL,
  SharedPortalID INTEGER NOT NULL, PRIMARY KEY (ModuleID, SharedPortalID));
CREATE TABLE IF NOT EXISTS LanraVexNews_SettingsData (SettingsDataID INTEGER PRIMARY KEY);
