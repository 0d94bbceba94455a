/*
 * Builds a reflection-based catalogue of enums: every public enum in the ESPORT.Contracts assembly
 * plus the public enums in ESPORT.Enums marked with WebServiceIncluded. ParseEnumType turns each
 * enum into its type name and a list of its values, each with its integer value, member name,
 * Description text and Display name. The two lists are merged with Union, which drops entries that
 * compare equal.
 */
using ESPORT.Attributes;
using ESPORT.Contracts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace ESPORT.BLLv3.Enums
{
    public class EnumHelper
    {


         public IEnumerable<EnumDescription> GetAllEnums()
        {
            // Assemblies are loaded by name at call time, so the catalogue follows whatever enums
            // those assemblies hold when it runs.
            Type[] ContractEnums = System.Reflection.Assembly.Load("ESPORT.Contracts").GetTypes().Where(e => e.IsPublic && e.IsEnum).ToArray();
            var ce = ParseEnumTypes(ContractEnums);


            Type[] wsEnums = System.Reflection.Assembly.Load("ESPORT.Enums").GetTypes().Where(e => e.IsPublic && e.IsEnum && e.GetCustomAttribute<WebServiceIncluded>() != null).ToArray();
            var wsce = ParseEnums(wsEnums);


            return ce.Union(wsce);
        }

        /// <summary>
        /// The Type[] argument is accepted here through array covariance, and the foreach casts
        /// each MemberInfo back to Type.
        /// </summary>
        IEnumerable<EnumDescription> ParseEnums(MemberInfo[] members)
        {
            LinkedList<EnumDescription> enumDescriptions = new LinkedList<EnumDescription>();
            foreach (Type member in members)
            {
                EnumDescription ed = ParseEnumType(member);
                enumDescriptions.AddLast(ed);                
            }
            return enumDescriptions;
        }

        IEnumerable<EnumDescription> ParseEnumTypes(Type[] enumTypes)
        {
            LinkedList<EnumDescription> enumDescriptions = new LinkedList<EnumDescription>();
            foreach (var member in enumTypes)
            {
                EnumDescription ed = ParseEnumType(member);
                enumDescriptions.AddLast(ed);
            }
            return enumDescriptions;
        }


        EnumDescription ParseEnumType(Type enumType)
        {
            // The underlying type is needed so each boxed value can be turned into its raw number
            // below.
            var typ = Enum.GetUnderlyingType(enumType);
            var vals = Enum.GetValues(enumType);
            EnumDescription enumDesc = new EnumDescription() { Name = enumType.Name };

            var values = new LinkedList<ValueDescription>();
            foreach (var val in vals)
            {
                var value = val.ToString();

                // ToString of a defined enum value yields its member name, which locates the field
                // that carries the attributes.
                MemberInfo member = enumType.GetMember(value).First();
                // Description and Display stay null when the member has no such attribute.
                var attr = member.GetCustomAttribute<DescriptionAttribute>();
                var ui = member.GetCustomAttribute<DisplayAttribute>();

                // For example, a byte-based value 3 becomes the byte 3 and then the int 3; an
                // underlying value outside the Int32 range makes Convert.ToInt32 throw
                // OverflowException.
                var iptype = Convert.ToInt32(Convert.ChangeType(val, typ));
                values.AddLast(new ValueDescription()
                {
                    Value = iptype,
                    EnumValue = value,
                    Description = attr != null ? attr.Description : null,
                    Display = ui?.Name
                });
            }
            enumDesc.Values = values;


            return enumDesc;
        }

    }
}
