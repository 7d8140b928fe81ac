-- The module's gallery display settings (one JSON row per kind and portal / module / article),
-- its workflows, its created AMP pages and its forum category links.
CREATE TABLE IF NOT EXISTS LanraVexNews_GallerySettings (Kind TEXT NOT NULL, PortalID INTEGER NOT NULL,
  ModuleID INTEGER, ArticleID INTEGER, Settings TEXT NOT NULL);
CREATE UNIQUE INDEX IF NOT EXISTS IX_LanraVexNews_GallerySettings
  ON LanraVexNews_GallerySettings (Kind, PortalID, IFNULL(ModuleID, -1), IFNULL(ArticleID, -1));
CREATE TABLE IF NOT EXISTS LanraVexNews_Workflows (WorkflowID INTEGER PRIMARY KEY, PortalID INTEGER,
  WorkflowName TEXT NOT NULL);
CREATE TABLE IF NOT EXISTS LanraVexNews_AMPPages (ModuleID INTEGER NOT NULL, ArticleID INTEGER NOT NULL,
  Html TEXT NOT NULL, CreatedOnDate TEXT NOT NULL, PRIMARY KEY (ModuleID, ArticleID));
CREATE TABLE IF NOT EXISTS LanraVexNews_ForumCategoryLinks (PortalID INTEGER NOT NULL, ModuleID INTEGER,
  CategoryID INTEGER NOT NULL);

-- The workflow every portal can choose (PortalID NULL): the save reads the selected workflow.
INSERT OR IGNORE INTO LanraVexNews_Workflows (WorkflowID, PortalID, WorkflowName) VALUES (1, NULL, 'Default');

-- Stand-in for the platform's and the other modules' tables (stubs/OtherModules reads them): the
-- desktop modules installed on the host and on each portal, and the gallery module's instances and
-- categories and the forum module's categories. Their module instances are rows of Modules.
CREATE TABLE IF NOT EXISTS DesktopModules (DesktopModuleID INTEGER PRIMARY KEY, ModuleName TEXT NOT NULL UNIQUE,
  Version TEXT NOT NULL);
CREATE TABLE IF NOT EXISTS PortalDesktopModules (PortalID INTEGER NOT NULL REFERENCES Portals(PortalID),
  DesktopModuleID INTEGER NOT NULL REFERENCES DesktopModules(DesktopModuleID), PRIMARY KEY (PortalID, DesktopModuleID));
CREATE TABLE IF NOT EXISTS Gallery_Instances (GalleryInstanceID INTEGER PRIMARY KEY,
  ModuleID INTEGER NOT NULL REFERENCES Modules(ModuleID), GalleryName TEXT NOT NULL, AccountOwner TEXT NOT NULL);
CREATE TABLE IF NOT EXISTS Gallery_Categories (CategoryID INTEGER PRIMARY KEY,
  PortalID INTEGER NOT NULL REFERENCES Portals(PortalID), Name TEXT NOT NULL);
CREATE TABLE IF NOT EXISTS Forum_Categories (CategoryID INTEGER PRIMARY KEY,
  PortalID INTEGER NOT NULL REFERENCES Portals(PortalID), Name TEXT NOT NULL);
