using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Data;

namespace Pelvilor.Common.Html
{
    /// <summary>
    /// One column of an HTML report table: the property read from each row object (a dotted
    /// path walks nested properties), its header and converters, its alignment and width, and
    /// child columns for a grouped header.
    /// </summary>
    public class TableColumnDefinition
    {
        public TableColumnDefinition(string propertyName, object header, IValueConverter valueConverter = null)
        {
            PropertyName = propertyName;
            Header = header;
            ValueConverter = valueConverter;
        }

        public string PropertyName { get; set; }

        public object Header { get; set; }

        public IValueConverter HeaderConverter { get; set; }

        public IValueConverter ValueConverter { get; set; }

        public object ConverterParameter { get; set; }

        public GridLength Width { get; set; } = GridLength.Auto;

        public string Tooltip { get; set; }

        public HorizontalAlignment? HorizontalAlignment { get; set; }

        public HorizontalAlignment? HorizontalAlignmentHeader { get; set; }

        /// <summary>
        /// Index handed to an indexed property; -1 reads a plain property.
        /// </summary>
        public int Index { get; set; } = -1;

        public bool ColumnAsRow { get; set; }

        public int ColumnAsRowBegin { get; set; }

        public bool OnlyForExplanations { get; set; }

        public MinMaxType FindMinMax { get; set; } = MinMaxType.No;

        public int RowSpanCount { get; set; }

        public IEnumerable<TableColumnDefinition> ColumnsDefinition { get; set; }

        public PropertyInfo Info { get; set; }

        /// <summary>
        /// A column that numbers the rows: each read gives the next number, from 1 after a reset.
        /// </summary>
        public sealed class RowNumberPropertyInfo : PropertyInfo
        {
            private int counter;

            public void ResetCounter() => counter = 0;

            public override object GetValue(object obj, BindingFlags invokeAttr, Binder binder, object[] index, CultureInfo culture) => ++counter;

            public override void SetValue(object obj, object value, BindingFlags invokeAttr, Binder binder, object[] index, CultureInfo culture) => throw new NotSupportedException();

            public override PropertyAttributes Attributes => PropertyAttributes.None;
            public override bool CanRead => true;
            public override bool CanWrite => false;
            public override Type PropertyType => typeof(int);
            public override Type DeclaringType => typeof(TableColumnDefinition);
            public override string Name => "RowNumber";
            public override Type ReflectedType => typeof(TableColumnDefinition);
            public override MethodInfo[] GetAccessors(bool nonPublic) => Array.Empty<MethodInfo>();
            public override MethodInfo GetGetMethod(bool nonPublic) => null;
            public override MethodInfo GetSetMethod(bool nonPublic) => null;
            public override ParameterInfo[] GetIndexParameters() => Array.Empty<ParameterInfo>();
            public override object[] GetCustomAttributes(bool inherit) => Array.Empty<object>();
            public override object[] GetCustomAttributes(Type attributeType, bool inherit) => Array.Empty<object>();
            public override bool IsDefined(Type attributeType, bool inherit) => false;
        }
    }
}
