/*
 * Stores custom-field filters in two scopes and checks what comes back: a portal scope (portal id
 * with a null module) or a module scope (null portal with a module id). Each test first rebuilds
 * the database through CreateFields, so field ids 1 to 5 exist on one template. Reading back
 * yields CFFilter objects whose Values hold an XML document. Deletes keep the field ids passed in
 * and act on one filter kind at a time, and SettingsDB decides whether a module uses its own
 * filters or the portal's.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using DotNetNuke.Data;
using EvriRen.Modules.LanraVexNews.CustomFields;
using EvriRen.Modules.LanraVexnews.Library;
using Xunit;

namespace LanraVexNews.Tests
{
    public class CustomFieldsTests
    {
        private const int Portal = 0;
        private const int Module = 1;

        /// <summary>Article template of portal 0 with fields 1 "A" integer, 2 "B" decimal, 3 "C" date, 4 "D" yes/no, 5 "E" check-box list.</summary>
        private static void CreateFields()
        {
            TestDatabase.Create();
            // ControlType 3 reads back as CFControlType.InputBox and 9 as CheckBoxList, as
            // asserted further down.
            DataProvider.Instance().ExecuteNonQuery(
                "INSERT INTO LanraVexNews_CFTemplates (TemplateID, PortalID, TemplateType, Name) VALUES (1, 0, 0, 'T');" +
                "INSERT INTO LanraVexNews_CustomFields (CustomFieldID, TemplateID, Name, ControlType) VALUES " +
                "(1, 1, 'A', 3), (2, 1, 'B', 4), (3, 1, 'C', 6), (4, 1, 'D', 7), (5, 1, 'E', 9);");
        }

        private static CFFilterInteger Integer(int customFieldId, int value)
        {
            // Builds a one-condition equality filter; the QueryRule text is stored but never read
            // back in these tests.
            return new CFFilterInteger { CustomFieldID = customFieldId, ValueOne = value, ComparisonOperatorOne = "Equal", QueryRule = "x.Equal " + value };
        }

        private static List<CFFilter> Keep(params int[] customFieldIds)
        {
            // The delete calls keep the filters whose field ids appear in this list.
            return customFieldIds.Select(id => new CFFilter { CustomFieldID = id }).ToList();
        }

        [Fact]
        public void Filters_are_saved_and_read_back_per_portal_and_module()
        {
            CreateFields();
            CustomFieldsDB.InsertUpdateCFFilterInteger(Portal, null, Integer(1, 10));
            // Saving field 1 again in the same scope replaces the first filter: only one A comes
            // back, and it holds 11.
            CustomFieldsDB.InsertUpdateCFFilterInteger(Portal, null, new CFFilterInteger
            {
                CustomFieldID = 1, ValueOne = 11, ComparisonOperatorOne = "GreaterThan", LogicalOperator = "AND",
                ValueTwo = 20, ComparisonOperatorTwo = "LessThan", QueryRule = "x.GreaterThan 11 AND x.LessThan 20"
            });
            CustomFieldsDB.InsertUpdateCFFilterDecimal(Portal, null, new CFFilterDecimal { CustomFieldID = 2, ValueOne = 1.5m, ComparisonOperatorOne = "Equal" });
            CustomFieldsDB.InsertUpdateCFFilterDateTime(Portal, null, new CFFilterDateTime { CustomFieldID = 3, ValueOne = new DateTime(2024, 5, 1, 10, 30, 0), ComparisonOperatorOne = "LessThan" });
            CustomFieldsDB.InsertUpdateCFFilterBit(Portal, null, new CFFilterBit { CustomFieldID = 4, Value = true, QueryRule = "x.1" });
            // A module-scoped multi-value filter on field 5; the selection "3a7" reads back as two
            // elements, with id 3 and id 7.
            CustomFieldsDB.InsertUpdateFilterByMultiCF(null, Module, 5, "3a7", "OR");
            CustomFieldsDB.InsertUpdateCFFilterInteger(null, Module, Integer(1, 5));

            // Only portal-scoped rows come back, so E and the module's A are absent.
            List<CFFilter> portal = CustomFieldsDB.GetFilterCustomFields(Portal, null);
            Assert.Equal(new[] { "A", "B", "C", "D" }, portal.Select(f => f.Name));
            Assert.Equal(new[] { 1, 2, 3, 4 }, portal.Select(f => f.Id));
            XElement integer = portal[0].Values.Root;
            Assert.Equal(CFControlType.InputBox, portal[0].ControlType);
            // The first condition sits in CFValue and op, the second in CFValueContainerMin and
            // ValContainerConditionContainer, and the joining operator in OpContainer.
            Assert.Equal("11", (string)integer.Element("CFValue"));
            Assert.Equal("GreaterThan", (string)integer.Element("op"));
            Assert.Equal("20", (string)integer.Element("CFValueContainerMin"));
            Assert.Equal("LessThan", (string)integer.Element("ValContainerConditionContainer"));
            Assert.Equal("AND", (string)integer.Element("OpContainer"));
            // The decimal is written as text in the current culture, so it is parsed with the same
            // culture.
            Assert.Equal(1.5m, decimal.Parse((string)portal[1].Values.Root.Element("CFValue"), CultureInfo.CurrentCulture));
            Assert.Equal(new DateTime(2024, 5, 1, 10, 30, 0), DateTime.Parse((string)portal[2].Values.Root.Element("CFValue")));
            // A one-condition filter has no second-value element at all.
            Assert.Null(portal[2].Values.Root.Element("CFValueContainerMin"));
            // A yes/no filter is a single element whose text casts to bool.
            Assert.True((bool)portal[3].Values.Root.Elements().Single());

            List<CFFilter> module = CustomFieldsDB.GetFilterCustomFields(null, Module);
            Assert.Equal(new[] { "A", "E" }, module.Select(f => f.Name));
            // The module's own integer filter, 5, is independent of the portal's 11.
            Assert.Equal("5", (string)module[0].Values.Root.Element("CFValue"));
            Assert.Equal(CFControlType.CheckBoxList, module[1].ControlType);
            Assert.Equal(new[] { "3", "7" }, module[1].Values.Root.Elements().Select(e => e.Attribute("id").Value));
            Assert.Equal("OR", module[1].LogicalOperator);

            Assert.True(CustomFieldsDB.CFFilterCheckIfAnyExists(Portal, null));
            Assert.False(CustomFieldsDB.CFFilterCheckIfAnyExists(null, Module + 1));
        }

        [Fact]
        public void Unused_filters_are_deleted_by_kind_within_the_scope()
        {
            CreateFields();
            CustomFieldsDB.InsertUpdateCFFilterInteger(Portal, null, Integer(1, 1));
            CustomFieldsDB.InsertUpdateCFFilterBit(Portal, null, new CFFilterBit { CustomFieldID = 4, Value = false, QueryRule = "x.0" });
            CustomFieldsDB.InsertUpdateFilterByMultiCF(Portal, null, 5, "3", "VALUEONE");
            CustomFieldsDB.InsertUpdateCFFilterInteger(null, Module, Integer(1, 2));

            // The multi-field delete removes filter 5, which is not kept, but leaves single filter
            // 4 even though 4 is not listed.
            CustomFieldsDB.DeleteUnusedFiltersByMultiCF(Portal, null, Keep(1));
            Assert.Equal(new[] { 1, 4 }, CustomFieldsDB.GetFilterCustomFields(Portal, null).Select(f => f.CustomFieldID));
            CustomFieldsDB.DeleteUnusedFiltersBySingleCF(Portal, null, Keep(1, 5));
            Assert.Equal(new[] { 1 }, CustomFieldsDB.GetFilterCustomFields(Portal, null).Select(f => f.CustomFieldID));
            // A null keep list removes every single-value filter in the scope.
            CustomFieldsDB.DeleteUnusedFiltersBySingleCF(Portal, null, null);
            Assert.False(CustomFieldsDB.CFFilterCheckIfAnyExists(Portal, null));
            // The module's filter survives the portal-scope deletes.
            Assert.True(CustomFieldsDB.CFFilterCheckIfAnyExists(null, Module));
        }

        [Fact]
        public void A_module_takes_its_own_filters_else_the_portals()
        {
            CreateFields();
            // With no filters in either scope there is no settings object at all.
            Assert.Null(SettingsDB.GetCfFilterSettingsInicialization(Portal, Module));
            CustomFieldsDB.InsertUpdateCFFilterInteger(Portal, null, Integer(1, 1));
            Assert.True(SettingsDB.GetCfFilterSettingsInicialization(Portal, Module).IsPortalFilterSettingsSource);
            CustomFieldsDB.InsertUpdateCFFilterInteger(null, Module, Integer(1, 2));
            // Once the module has a filter of its own it stops following the portal.
            Assert.False(SettingsDB.GetCfFilterSettingsInicialization(Portal, Module).IsPortalFilterSettingsSource);

            // A module that filters with an empty set of its own keeps it until its filters are cleared.
            CustomFieldsDB.DeleteUnusedFiltersByMultiCF(null, Module, null);
            CustomFieldsDB.DeleteUnusedFiltersBySingleCF(null, Module, null);
            SettingsDB.UpdateCFFilterFlag(null, Module);
            // With both kinds cleared and the flag set, the module keeps an empty filter set of
            // its own instead of falling back.
            Assert.False(SettingsDB.GetCfFilterSettingsInicialization(Portal, Module).IsPortalFilterSettingsSource);
            // A further single-kind delete, with nothing left to delete, drops that state, and the
            // portal's filters apply again.
            CustomFieldsDB.DeleteUnusedFiltersBySingleCF(null, Module, null);
            Assert.True(SettingsDB.GetCfFilterSettingsInicialization(Portal, Module).IsPortalFilterSettingsSource);
        }
    }
}
