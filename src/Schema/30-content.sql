-- The module's content (categories, tags, articles, authors and groups) as far as the settings
-- page reads it, the filters a portal or a module instance keeps, the SEO-URL character list,
-- the search index records and the module's log. Content rows are written by other parts of the
-- module; the settings page only reads them and writes the filter tables.
-- Dates are stored as text 'yyyy-MM-dd HH:mm:ss' (UTC), so that they sort as text.

-- Categories form a tree per portal: ParentCategoryID is NULL for a top-level category; siblings
-- are ordered by SortOrder, then name.
CREATE TABLE IF NOT EXISTS LanraVexNews_Categories (
  CategoryID INTEGER PRIMARY KEY,
  PortalID INTEGER NOT NULL,
  ParentCategoryID INTEGER NULL,
  CategoryName TEXT NOT NULL,
  SortOrder INTEGER NOT NULL DEFAULT 0);
CREATE INDEX IF NOT EXISTS IX_LanraVexNews_Categories_Portal ON LanraVexNews_Categories (PortalID);

CREATE TABLE IF NOT EXISTS LanraVexNews_Tags (
  TagID INTEGER PRIMARY KEY,
  PortalID INTEGER NOT NULL,
  Title TEXT NOT NULL,
  HitCount INTEGER NOT NULL DEFAULT 0,
  CreatedOnDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  LastModifiedOnDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);
CREATE INDEX IF NOT EXISTS IX_LanraVexNews_Tags_Portal ON LanraVexNews_Tags (PortalID);

-- AuthorID is a platform user id.
CREATE TABLE IF NOT EXISTS LanraVexNews_Articles (
  ArticleID INTEGER PRIMARY KEY,
  PortalID INTEGER NOT NULL,
  Title TEXT NOT NULL,
  AuthorID INTEGER NULL,
  CreatedOnDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PublishDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  LastModifiedOnDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  HitCount INTEGER NOT NULL DEFAULT 0);
CREATE INDEX IF NOT EXISTS IX_LanraVexNews_Articles_Portal ON LanraVexNews_Articles (PortalID);

-- The categories an article is filed under.
CREATE TABLE IF NOT EXISTS LanraVexNews_ArticleCategories (
  ArticleID INTEGER NOT NULL,
  CategoryID INTEGER NOT NULL,
  PRIMARY KEY (ArticleID, CategoryID));
CREATE INDEX IF NOT EXISTS IX_LanraVexNews_ArticleCategories_Category ON LanraVexNews_ArticleCategories (CategoryID);

-- Authors are platform users (UserID) who write for a portal; groups gather authors.
CREATE TABLE IF NOT EXISTS LanraVexNews_Authors (
  PortalID INTEGER NOT NULL,
  UserID INTEGER NOT NULL,
  PRIMARY KEY (PortalID, UserID));
CREATE TABLE IF NOT EXISTS LanraVexNews_Groups (
  GroupID INTEGER PRIMARY KEY,
  PortalID INTEGER NOT NULL,
  GroupName TEXT NOT NULL);
CREATE TABLE IF NOT EXISTS LanraVexNews_GroupAuthors (
  GroupID INTEGER NOT NULL,
  UserID INTEGER NOT NULL,
  PRIMARY KEY (GroupID, UserID));

-- Filters: what the portal's general settings (Portal*) or one module instance (Module*) show.
-- Rows keep the order they were inserted in (rowid).
CREATE TABLE IF NOT EXISTS LanraVexNews_PortalFilterTags (PortalID INTEGER NOT NULL, TagID INTEGER NOT NULL, PRIMARY KEY (PortalID, TagID));
CREATE TABLE IF NOT EXISTS LanraVexNews_ModuleFilterTags (ModuleID INTEGER NOT NULL, TagID INTEGER NOT NULL, PRIMARY KEY (ModuleID, TagID));
CREATE TABLE IF NOT EXISTS LanraVexNews_PortalFilterArticles (PortalID INTEGER NOT NULL, ArticleID INTEGER NOT NULL, PRIMARY KEY (PortalID, ArticleID));
CREATE TABLE IF NOT EXISTS LanraVexNews_ModuleFilterArticles (ModuleID INTEGER NOT NULL, ArticleID INTEGER NOT NULL, PRIMARY KEY (ModuleID, ArticleID));
-- The categories ticked in the category tree (or the one bound category).
CREATE TABLE IF NOT EXISTS LanraVexNews_PortalFilterCategories (PortalID INTEGER NOT NULL, CategoryID INTEGER NOT NULL, PRIMARY KEY (PortalID, CategoryID));
CREATE TABLE IF NOT EXISTS LanraVexNews_ModuleCategories (ModuleID INTEGER NOT NULL, CategoryID INTEGER NOT NULL, PRIMARY KEY (ModuleID, CategoryID));
CREATE TABLE IF NOT EXISTS LanraVexNews_PortalFilterAuthors (PortalID INTEGER NOT NULL, UserID INTEGER NOT NULL, PRIMARY KEY (PortalID, UserID));
CREATE TABLE IF NOT EXISTS LanraVexNews_ModuleFilterAuthors (ModuleID INTEGER NOT NULL, UserID INTEGER NOT NULL, PRIMARY KEY (ModuleID, UserID));
CREATE TABLE IF NOT EXISTS LanraVexNews_PortalFilterGroups (PortalID INTEGER NOT NULL, GroupID INTEGER NOT NULL, PRIMARY KEY (PortalID, GroupID));
CREATE TABLE IF NOT EXISTS LanraVexNews_ModuleFilterGroups (ModuleID INTEGER NOT NULL, GroupID INTEGER NOT NULL, PRIMARY KEY (ModuleID, GroupID));

-- Category news links: every category whose articles the portal (ModuleID NULL) or the module
-- shows: the ticked categories plus, with "add child categories", all their descendants.
-- Redirect links: the same set, kept only while "redirect to another instance" is on, so that
-- articles of those categories are opened in that portal's or module's view.
CREATE TABLE IF NOT EXISTS LanraVexNews_CategoryNewsLinks (
  PortalID INTEGER NOT NULL,
  ModuleID INTEGER NULL,
  CategoryID INTEGER NOT NULL);
CREATE UNIQUE INDEX IF NOT EXISTS UX_LanraVexNews_CategoryNewsLinks ON LanraVexNews_CategoryNewsLinks (PortalID, IFNULL(ModuleID, -1), CategoryID);
CREATE TABLE IF NOT EXISTS LanraVexNews_CategoryRedirectNewsLinks (
  PortalID INTEGER NOT NULL,
  ModuleID INTEGER NULL,
  CategoryID INTEGER NOT NULL);
CREATE UNIQUE INDEX IF NOT EXISTS UX_LanraVexNews_CategoryRedirectNewsLinks ON LanraVexNews_CategoryRedirectNewsLinks (PortalID, IFNULL(ModuleID, -1), CategoryID);

-- The selection of a category tree that is not the article filter (the forum-integration tree),
-- for the portal (ModuleID NULL) or one module.
CREATE TABLE IF NOT EXISTS LanraVexNews_CategorySelections (
  PortalID INTEGER NOT NULL,
  ModuleID INTEGER NULL,
  CategoryID INTEGER NOT NULL);

-- SEO-URL character list: OldChar in an article URL is replaced by NewChar (may be empty).
CREATE TABLE IF NOT EXISTS LanraVexNews_CharList (
  CharID INTEGER PRIMARY KEY,
  PortalID INTEGER NOT NULL,
  OldChar TEXT NOT NULL,
  NewChar TEXT NOT NULL DEFAULT '');

-- Articles handed to the search indexer.
CREATE TABLE IF NOT EXISTS LanraVexNews_SearchIndex (
  SearchIndexID INTEGER PRIMARY KEY,
  PortalID INTEGER NOT NULL,
  ModuleID INTEGER NULL,
  ArticleID INTEGER NOT NULL,
  IndexedOnDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

-- The module's error log.
CREATE TABLE IF NOT EXISTS LanraVexNews_Log (
  LogID INTEGER PRIMARY KEY,
  PortalID INTEGER NULL,
  UserID INTEGER NOT NULL,
  Message TEXT NULL,
  Exception TEXT NULL,
  CreatedOnDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);
