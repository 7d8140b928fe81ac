-- Role and user rights of the news module (PermissionsController). ModuleID NULL = the portal's
-- rights, otherwise the rights of that module instance; the two levels are kept apart.
-- Rights holds PermissionsController.Permissions as JSON (its flags and limits).
CREATE TABLE IF NOT EXISTS LanraVexNews_RolePermissions (
  PermissionID INTEGER PRIMARY KEY AUTOINCREMENT,
  PortalID INTEGER NOT NULL,
  ModuleID INTEGER,
  RoleID INTEGER NOT NULL, -- a platform role, or -1 = unregistered users
  Rights TEXT NOT NULL);
CREATE UNIQUE INDEX IF NOT EXISTS IX_LanraVexNews_RolePermissions_Key
  ON LanraVexNews_RolePermissions (PortalID, IFNULL(ModuleID, -1), RoleID);

CREATE TABLE IF NOT EXISTS LanraVexNews_UserPermissions (
  PermissionID INTEGER PRIMARY KEY AUTOINCREMENT,
  PortalID INTEGER NOT NULL,
  ModuleID INTEGER,
  UserID INTEGER NOT NULL, -- a platform user
  Rights TEXT NOT NULL);
CREATE UNIQUE INDEX IF NOT EXISTS IX_LanraVexNews_UserPermissions_Key
  ON LanraVexNews_UserPermissions (PortalID, IFNULL(ModuleID, -1), UserID);

-- Categories a role or user may show articles in (AddTo = 0) or add articles to (AddTo = 1).
CREATE TABLE IF NOT EXISTS LanraVexNews_RolePermissionCategories (
  PermissionID INTEGER NOT NULL REFERENCES LanraVexNews_RolePermissions(PermissionID) ON DELETE CASCADE,
  AddTo INTEGER NOT NULL,
  CategoryID INTEGER NOT NULL,
  PRIMARY KEY (PermissionID, AddTo, CategoryID));
CREATE TABLE IF NOT EXISTS LanraVexNews_UserPermissionCategories (
  PermissionID INTEGER NOT NULL REFERENCES LanraVexNews_UserPermissions(PermissionID) ON DELETE CASCADE,
  AddTo INTEGER NOT NULL,
  CategoryID INTEGER NOT NULL,
  PRIMARY KEY (PermissionID, AddTo, CategoryID));
