/*
 * Gives enum members display text: the field's StringValueAttribute text when it has one,
 * otherwise the member name. For example, EquipLocation.HEAD_TOP gives "HeadTop" and
 * EquipLocation.ALL gives "ALL".
 */
using System;
using System.Reflection;

namespace GlobalRagInfo
{
    /// <summary>
    /// 열거형 멤버에 붙이는 표시 문자열
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class StringValueAttribute : Attribute
    {
        public string Value { get; }

        public StringValueAttribute(string value)
        {
            Value = value;
        }
    }

    public static class StringEnum
    {
        /// <summary>
        /// 열거형 멤버의 StringValue 문자열, 없으면 멤버 이름
        /// </summary>
        public static string GetStringValue(this Enum value)
        {
            // An undefined value's ToString is a number that no field bears, so field is null and
            // that text is returned.
            FieldInfo field = value.GetType().GetField(value.ToString());
            StringValueAttribute attr = field?.GetCustomAttribute<StringValueAttribute>();
            return attr != null ? attr.Value : value.ToString();
        }

        public static string GetStringValue<T>(T value) where T : Enum
        {
            return GetStringValue((Enum)value);
        }
    }
}
