-- Custom fields: templates, their fields and the fields' options are written by the module's
-- custom-field editor (not part of this project); the settings page reads them and keeps the
-- article filters by custom field, per portal (general settings) or per module instance.

-- TemplateType: CFTemplateType (0 = article template, 1 = category template).
CREATE TABLE IF NOT EXISTS LanraVexNews_CFTemplates (
    TemplateID INTEGER PRIMARY KEY AUTOINCREMENT,
    PortalID INTEGER NOT NULL,
    TemplateType INTEGER NOT NULL,
    Name TEXT NOT NULL
);

-- ControlType: CFControlType; CustomFieldType: CFType; IsOrderable: offered in the article order list.
CREATE TABLE IF NOT EXISTS LanraVexNews_CustomFields (
    CustomFieldID INTEGER PRIMARY KEY AUTOINCREMENT,
    TemplateID INTEGER NOT NULL REFERENCES LanraVexNews_CFTemplates (TemplateID) ON DELETE CASCADE,
    Name TEXT NOT NULL,
    Token TEXT NOT NULL DEFAULT '',
    ControlType INTEGER NOT NULL,
    CustomFieldType INTEGER NOT NULL DEFAULT 0,
    IsOrderable INTEGER NOT NULL DEFAULT 0
);

-- The options of a list, check-box-list or radio-list field.
CREATE TABLE IF NOT EXISTS LanraVexNews_CFFieldElements (
    FieldElementID INTEGER PRIMARY KEY AUTOINCREMENT,
    CustomFieldID INTEGER NOT NULL REFERENCES LanraVexNews_CustomFields (CustomFieldID) ON DELETE CASCADE,
    Text TEXT NOT NULL,
    SortOrder INTEGER NOT NULL DEFAULT 0
);

-- One filter per field and scope; the scope is a portal (ModuleID NULL) or a module (PortalID NULL).
-- FilterType: Integer, Decimal, DateTime, Bit (one value, optional second condition) or Multi
-- (ValueOne holds the chosen option ids joined by 'a', e.g. '3a7'). Values are stored invariant;
-- dates in UTC as 'yyyy-MM-ddTHH:mm:ss'.
CREATE TABLE IF NOT EXISTS LanraVexNews_CFFilters (
    PortalID INTEGER NULL,
    ModuleID INTEGER NULL,
    CustomFieldID INTEGER NOT NULL REFERENCES LanraVexNews_CustomFields (CustomFieldID) ON DELETE CASCADE,
    FilterType TEXT NOT NULL,
    ValueOne TEXT NULL,
    ComparisonOperatorOne TEXT NULL,
    LogicalOperator TEXT NULL,
    ValueTwo TEXT NULL,
    ComparisonOperatorTwo TEXT NULL,
    QueryRule TEXT NULL
);
CREATE UNIQUE INDEX IF NOT EXISTS IX_LanraVexNews_CFFilters_Scope
    ON LanraVexNews_CFFilters (IFNULL(PortalID, -1), IFNULL(ModuleID, -1), CustomFieldID);

-- A scope that filters by custom fields but keeps no filter (SettingsDB.UpdateCFFilterFlag).
CREATE TABLE IF NOT EXISTS LanraVexNews_CFFilterFlags (
    PortalID INTEGER NULL,
    ModuleID INTEGER NULL
);
CREATE UNIQUE INDEX IF NOT EXISTS IX_LanraVexNews_CFFilterFlags_Scope
    ON LanraVexNews_CFFilterFlags (IFNULL(PortalID, -1), IFNULL(ModuleID, -1));
