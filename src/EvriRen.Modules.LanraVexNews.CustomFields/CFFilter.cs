using System;
using System.Xml.Linq;

namespace EvriRen.Modules.LanraVexNews.CustomFields
{
    /// <summary>
    /// An article filter by one custom field, as read back for a portal or a module. A field has at
    /// most one filter per scope, so <see cref="Id"/> is the field's id.
    /// </summary>
    public class CFFilter
    {
        public int Id { get; set; }
        public int CustomFieldID { get; set; }
        public string Name { get; set; }
        public string Token { get; set; }
        public CFControlType ControlType { get; set; }
        public CFType CustomFieldType { get; set; }

        /// <summary>
        /// The saved filter under one root: for a value filter the elements CFValue, op,
        /// CFValueContainerMin, ValContainerConditionContainer (second comparison) and OpContainer
        /// (logical operator); for a yes/no filter one element with the value; for a list filter one
        /// element per chosen option, its id in attribute "id". Empty root when nothing is saved.
        /// </summary>
        public XDocument Values { get; set; }

        /// <summary>Logical operator between two conditions, or between a list filter's options.</summary>
        public string LogicalOperator { get; set; }
    }

    /// <summary>A filter of one or two comparisons on a value: "x.Op1 v1 [Logical x.Op2 v2]".</summary>
    public class CFFilterComparison<T> : CFFilter where T : struct
    {
        public T ValueOne { get; set; }
        public string ComparisonOperatorOne { get; set; }
        public T? ValueTwo { get; set; }
        public string ComparisonOperatorTwo { get; set; }
        public string QueryRule { get; set; }
    }

    public class CFFilterInteger : CFFilterComparison<int> { }

    public class CFFilterDecimal : CFFilterComparison<decimal> { }

    /// <summary>Dates are in UTC.</summary>
    public class CFFilterDateTime : CFFilterComparison<DateTime> { }

    /// <summary>A yes/no filter: "x.1" or "x.0".</summary>
    public class CFFilterBit : CFFilter
    {
        public bool Value { get; set; }
        public string QueryRule { get; set; }
    }
}
