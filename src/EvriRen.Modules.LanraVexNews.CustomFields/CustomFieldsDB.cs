using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using DotNetNuke.Data;

namespace EvriRen.Modules.LanraVexNews.CustomFields
{
    /// <summary>
    /// Custom-field templates, fields and options (written by the module's custom-field editor), and
    /// the article filters by custom field kept per scope: a portal (portalId, null) or a module
    /// (null, moduleId). A field has at most one filter per scope.
    /// </summary>
    public static class CustomFieldsDB
    {
        private const string FieldColumns = "f.CustomFieldID, f.Name, f.Token, f.ControlType, f.CustomFieldType";
        private const string Multi = "Multi";

        /// <summary>The portal's templates of one kind, by name.</summary>
        public static List<CfTemplateItem> GetCustomFieldTemplates(int portalId, CFTemplateType templateType)
        {
            DataTable table = DataProvider.Instance().ExecuteTable(
                "SELECT TemplateID, Name FROM LanraVexNews_CFTemplates WHERE PortalID = @p0 AND TemplateType = @p1 ORDER BY Name, TemplateID",
                portalId, (int)templateType);
            return table.Rows.Cast<DataRow>()
                .Select(r => new CfTemplateItem { Id = Convert.ToInt32(r["TemplateID"]), Name = (string)r["Name"] })
                .ToList();
        }

        /// <summary>The fields of a template of the given kind, by name.</summary>
        public static List<CustomFieldItem> GetCustomFieldsByTemplate(int templateId, CFTemplateType templateType)
        {
            return FieldItems(
                "SELECT f.CustomFieldID, f.Name FROM LanraVexNews_CustomFields f JOIN LanraVexNews_CFTemplates t ON t.TemplateID = f.TemplateID " +
                "WHERE t.TemplateID = @p0 AND t.TemplateType = @p1 ORDER BY f.Name, f.CustomFieldID",
                templateId, (int)templateType);
        }

        /// <summary>The orderable fields of the portal and of the portals it shares with, by name.</summary>
        public static List<CustomFieldItem> GetOrderableCustomFields(int portalId, List<int> sharedPortalIds)
        {
            var args = new List<object> { portalId };
            args.AddRange(sharedPortalIds.Cast<object>());
            return FieldItems(
                "SELECT f.CustomFieldID, f.Name FROM LanraVexNews_CustomFields f JOIN LanraVexNews_CFTemplates t ON t.TemplateID = f.TemplateID " +
                "WHERE f.IsOrderable = 1 AND t.PortalID IN (" + Parameters(0, args.Count) + ") ORDER BY f.Name, f.CustomFieldID",
                args.ToArray());
        }

        /// <summary>
        /// Filters with nothing saved for the portal's fields whose ids are given joined by '-' ("3-7"),
        /// for rows just added on the page.
        /// </summary>
        public static List<CFFilter> GetFilterCustomFieldsByList(int portalId, string customFieldIds)
        {
            var args = new List<object> { portalId };
            args.AddRange(customFieldIds.Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries).Select(id => (object)int.Parse(id)));
            DataTable table = DataProvider.Instance().ExecuteTable(
                "SELECT " + FieldColumns + " FROM LanraVexNews_CustomFields f JOIN LanraVexNews_CFTemplates t ON t.TemplateID = f.TemplateID " +
                "WHERE t.PortalID = @p0 AND f.CustomFieldID IN (" + Parameters(1, args.Count - 1) + ")",
                args.ToArray());
            return table.Rows.Cast<DataRow>().Select(r => Filter(r, new XElement("CFFilter"))).ToList();
        }

        /// <summary>The filters saved for a portal (portalId, null) or a module (null, moduleId), by field name.</summary>
        public static List<CFFilter> GetFilterCustomFields(int? portalId, int? moduleId)
        {
            DataTable table = DataProvider.Instance().ExecuteTable(
                "SELECT " + FieldColumns + ", c.FilterType, c.ValueOne, c.ComparisonOperatorOne, c.LogicalOperator, c.ValueTwo, c.ComparisonOperatorTwo " +
                "FROM LanraVexNews_CFFilters c JOIN LanraVexNews_CustomFields f ON f.CustomFieldID = c.CustomFieldID " +
                "WHERE c.PortalID IS @p0 AND c.ModuleID IS @p1 ORDER BY f.Name, f.CustomFieldID",
                portalId, moduleId);
            return table.Rows.Cast<DataRow>().Select(r =>
            {
                CFFilter filter = Filter(r, SavedValues(r));
                filter.LogicalOperator = r["LogicalOperator"] as string;
                return filter;
            }).ToList();
        }

        /// <summary>
        /// The options of a list field. <paramref name="articleId"/> and <paramref name="value"/> name
        /// an article's stored value; the settings page passes none (0, ""), and the options are the same.
        /// </summary>
        public static List<CFFieldElement> GetMultiControlsElementsLocEditArticlesWithValue(int articleId, int customFieldId, string value)
        {
            DataTable table = DataProvider.Instance().ExecuteTable(
                "SELECT FieldElementID, Text FROM LanraVexNews_CFFieldElements WHERE CustomFieldID = @p0 ORDER BY SortOrder, FieldElementID",
                customFieldId);
            return table.Rows.Cast<DataRow>()
                .Select(r => new CFFieldElement { FieldElementID = Convert.ToInt32(r["FieldElementID"]), Text = (string)r["Text"] })
                .ToList();
        }

        /// <summary>Deletes the scope's list filters whose field is not in <paramref name="keep"/>; null clears the scope.</summary>
        public static void DeleteUnusedFiltersByMultiCF(int? portalId, int? moduleId, List<CFFilter> keep)
        {
            DeleteUnused(portalId, moduleId, keep, "FilterType = '" + Multi + "'");
        }

        /// <summary>Deletes the scope's value filters whose field is not in <paramref name="keep"/>; null clears the scope.</summary>
        public static void DeleteUnusedFiltersBySingleCF(int? portalId, int? moduleId, List<CFFilter> keep)
        {
            DeleteUnused(portalId, moduleId, keep, "FilterType <> '" + Multi + "'");
        }

        public static void InsertUpdateCFFilterInteger(int? portalId, int? moduleId, CFFilterInteger filter)
        {
            Save(portalId, moduleId, filter, "Integer",
                filter.ValueOne.ToString(CultureInfo.InvariantCulture), filter.ValueTwo?.ToString(CultureInfo.InvariantCulture));
        }

        public static void InsertUpdateCFFilterDecimal(int? portalId, int? moduleId, CFFilterDecimal filter)
        {
            Save(portalId, moduleId, filter, "Decimal",
                filter.ValueOne.ToString(CultureInfo.InvariantCulture), filter.ValueTwo?.ToString(CultureInfo.InvariantCulture));
        }

        public static void InsertUpdateCFFilterDateTime(int? portalId, int? moduleId, CFFilterDateTime filter)
        {
            Save(portalId, moduleId, filter, "DateTime",
                filter.ValueOne.ToString("s", CultureInfo.InvariantCulture), filter.ValueTwo?.ToString("s", CultureInfo.InvariantCulture));
        }

        public static void InsertUpdateCFFilterBit(int? portalId, int? moduleId, CFFilterBit filter)
        {
            Upsert(portalId, moduleId, filter.CustomFieldID, "Bit", filter.Value ? "1" : "0", null, null, null, null, filter.QueryRule);
        }

        /// <summary>Saves a list filter: the chosen option ids joined by 'a' ("3a7") and its logical operator.</summary>
        public static void InsertUpdateFilterByMultiCF(int? portalId, int? moduleId, int customFieldId, string ids, string logicalOperator)
        {
            Upsert(portalId, moduleId, customFieldId, Multi, ids, null, logicalOperator, null, null, null);
        }

        /// <summary>True when the scope keeps at least one filter.</summary>
        public static bool CFFilterCheckIfAnyExists(int? portalId, int? moduleId)
        {
            return Convert.ToInt64(DataProvider.Instance().ExecuteScalar(
                "SELECT EXISTS (SELECT 1 FROM LanraVexNews_CFFilters WHERE PortalID IS @p0 AND ModuleID IS @p1)",
                portalId, moduleId)) == 1;
        }

        private static void Save<T>(int? portalId, int? moduleId, CFFilterComparison<T> filter, string filterType, string valueOne, string valueTwo)
            where T : struct
        {
            Upsert(portalId, moduleId, filter.CustomFieldID, filterType, valueOne, filter.ComparisonOperatorOne,
                filter.LogicalOperator, valueTwo, filter.ComparisonOperatorTwo, filter.QueryRule);
        }

        private static void Upsert(int? portalId, int? moduleId, int customFieldId, string filterType, string valueOne,
            string comparisonOperatorOne, string logicalOperator, string valueTwo, string comparisonOperatorTwo, string queryRule)
        {
            DataProvider.Instance().ExecuteNonQuery(
                "INSERT OR REPLACE INTO LanraVexNews_CFFilters (PortalID, ModuleID, CustomFieldID, FilterType, ValueOne, ComparisonOperatorOne, " +
                "LogicalOperator, ValueTwo, ComparisonOperatorTwo, QueryRule) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)",
                portalId, moduleId, customFieldId, filterType, valueOne, comparisonOperatorOne, logicalOperator, valueTwo, comparisonOperatorTwo, queryRule);
        }

        private static void DeleteUnused(int? portalId, int? moduleId, List<CFFilter> keep, string filterTypeCondition)
        {
            var args = new List<object> { portalId, moduleId };
            string sql = "DELETE FROM LanraVexNews_CFFilters WHERE PortalID IS @p0 AND ModuleID IS @p1 AND " + filterTypeCondition;
            if (keep != null)
            {
                args.AddRange(keep.Select(f => (object)f.CustomFieldID));
                sql += " AND CustomFieldID NOT IN (" + Parameters(2, keep.Count) + ")";
            }
            else
            {
                // A cleared scope no longer keeps its own (empty) filter set either.
                DataProvider.Instance().ExecuteNonQuery(
                    "DELETE FROM LanraVexNews_CFFilterFlags WHERE PortalID IS @p0 AND ModuleID IS @p1", portalId, moduleId);
            }
            DataProvider.Instance().ExecuteNonQuery(sql, args.ToArray());
        }

        private static List<CustomFieldItem> FieldItems(string sql, params object[] args)
        {
            return DataProvider.Instance().ExecuteTable(sql, args).Rows.Cast<DataRow>()
                .Select(r => new CustomFieldItem { Id = Convert.ToInt32(r["CustomFieldID"]), Name = (string)r["Name"] })
                .ToList();
        }

        private static CFFilter Filter(DataRow r, XElement values)
        {
            int customFieldId = Convert.ToInt32(r["CustomFieldID"]);
            return new CFFilter
            {
                Id = customFieldId,
                CustomFieldID = customFieldId,
                Name = (string)r["Name"],
                Token = (string)r["Token"],
                ControlType = (CFControlType)Convert.ToInt32(r["ControlType"]),
                CustomFieldType = (CFType)Convert.ToInt32(r["CustomFieldType"]),
                Values = new XDocument(values)
            };
        }

        /// <summary>The saved filter as the page reads it (see <see cref="CFFilter.Values"/>).</summary>
        private static XElement SavedValues(DataRow r)
        {
            var root = new XElement("CFFilter");
            string filterType = (string)r["FilterType"];
            string valueOne = r["ValueOne"] as string;
            if (filterType == Multi)
            {
                foreach (string id in valueOne.Split(new[] { 'a' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    root.Add(new XElement("CFValue", new XAttribute("id", id)));
                }
            }
            else if (filterType == "Bit")
            {
                // The page reads the yes/no value under a name from its hidden string table.
                root.Add(new XElement(StringTable.StringLookup.F17V60guUO(13906), valueOne == "1"));
            }
            else
            {
                Add(root, "CFValue", Shown(filterType, valueOne));
                Add(root, "op", r["ComparisonOperatorOne"] as string);
                Add(root, "CFValueContainerMin", Shown(filterType, r["ValueTwo"] as string));
                Add(root, "ValContainerConditionContainer", r["ComparisonOperatorTwo"] as string);
                Add(root, "OpContainer", r["LogicalOperator"] as string);
            }
            return root;
        }

        /// <summary>A stored value as the page parses it: decimals in the current culture, the rest as stored.</summary>
        private static string Shown(string filterType, string stored)
        {
            if (stored != null && filterType == "Decimal")
            {
                return decimal.Parse(stored, CultureInfo.InvariantCulture).ToString(CultureInfo.CurrentCulture);
            }
            return stored;
        }

        private static void Add(XElement root, string name, string value)
        {
            if (value != null)
            {
                root.Add(new XElement(name, value));
            }
        }

        /// <summary>"@p{first}, @p{first+1}, ..." for count parameters.</summary>
        private static string Parameters(int first, int count)
        {
            return string.Join(", ", Enumerable.Range(first, count).Select(i => "@p" + i));
        }
    }
}
