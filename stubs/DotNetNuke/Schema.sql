-- Stand-in for the DotNetNuke platform: its portals, pages, module instances, users and roles,
-- and the first start's data (portal 0, its administrator, the usual roles, one page with one
-- news module instance).
CREATE TABLE IF NOT EXISTS Portals (PortalID INTEGER PRIMARY KEY, PortalName TEXT NOT NULL,
  AdministratorRoleID INTEGER, DefaultLanguage TEXT NOT NULL DEFAULT 'en-US', TimeZoneId TEXT NOT NULL DEFAULT 'UTC');
CREATE TABLE IF NOT EXISTS Tabs (TabID INTEGER PRIMARY KEY, PortalID INTEGER NOT NULL REFERENCES Portals(PortalID),
  TabName TEXT NOT NULL);
CREATE TABLE IF NOT EXISTS Modules (ModuleID INTEGER PRIMARY KEY, TabID INTEGER NOT NULL REFERENCES Tabs(TabID),
  PortalID INTEGER NOT NULL REFERENCES Portals(PortalID), ModuleTitle TEXT NOT NULL, FriendlyName TEXT NOT NULL);
CREATE TABLE IF NOT EXISTS Users (UserID INTEGER PRIMARY KEY, PortalID INTEGER, Username TEXT NOT NULL UNIQUE,
  DisplayName TEXT NOT NULL, IsSuperUser INTEGER NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS Roles (RoleID INTEGER PRIMARY KEY, PortalID INTEGER NOT NULL REFERENCES Portals(PortalID),
  RoleName TEXT NOT NULL);
CREATE TABLE IF NOT EXISTS UserRoles (UserID INTEGER NOT NULL REFERENCES Users(UserID),
  RoleID INTEGER NOT NULL REFERENCES Roles(RoleID), PRIMARY KEY (UserID, RoleID));
CREATE TABLE IF NOT EXISTS Schedule (ScheduleID INTEGER PRIMARY KEY, TypeFullName TEXT NOT NULL, FriendlyName TEXT,
  TimeLapse INTEGER NOT NULL, TimeLapseMeasurement TEXT NOT NULL, Enabled INTEGER NOT NULL);

INSERT OR IGNORE INTO Portals (PortalID, PortalName, AdministratorRoleID) VALUES (0, 'My Website', 0);
INSERT OR IGNORE INTO Roles (RoleID, PortalID, RoleName) VALUES (0, 0, 'Administrators'), (1, 0, 'Registered Users'), (2, 0, 'Subscribers');
INSERT OR IGNORE INTO Users (UserID, PortalID, Username, DisplayName, IsSuperUser) VALUES (1, NULL, 'host', 'SuperUser Account', 1), (2, 0, 'admin', 'Administrator Account', 0);
INSERT OR IGNORE INTO UserRoles (UserID, RoleID) VALUES (2, 0), (2, 1);
INSERT OR IGNORE INTO Tabs (TabID, PortalID, TabName) VALUES (1, 0, 'Home');
INSERT OR IGNORE INTO Modules (ModuleID, TabID, PortalID, ModuleTitle, FriendlyName) VALUES (1, 1, 0, 'News', 'LanraVexNews');
