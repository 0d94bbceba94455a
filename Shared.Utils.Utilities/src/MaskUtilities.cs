/*
 * Replaces sensitive values with runs of a single mask character. It works either on objects
 * through reflection or on a comma-separated column list, whose entries become "'value' as column"
 * pairs. The MASK_ strings and the date and time masks are built once at type initialization by
 * GetNCharsFromCode. MaskPhone and MaskEmail keep a short prefix and add a fixed-length mask. The
 * object overloads send email- and phone-like string properties to them, replace other strings
 * with MASK_7, and reset other property types to fixed or default values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Shared.Utils.Utilities
{
    public class MaskUtilities
    {
        /// <summary>
        /// Each MASK_n is n copies of the same mask character, so MASK_3 has length 3 and MASK_7
        /// length 7.
        /// </summary>
        public readonly static string MASK_3 = MaskUtilities.GetNCharsFromCode(3, 0xd7);
        public readonly static string MASK_5 = MaskUtilities.GetNCharsFromCode(5, 0xd7);
        public readonly static string MASK_6 = MaskUtilities.GetNCharsFromCode(6, 0xd7);
        public readonly static string MASK_7 = MaskUtilities.GetNCharsFromCode(7, 0xd7);

        /// <summary>
        /// MASK_DATE is 2, 2 and 4 mask characters joined by '/', and MASK_HOUR is 2 and 2 joined
        /// by ':'; both are computed once when the type initializes.
        /// </summary>
        public readonly static string MASK_DATE = GetDateTimeMask();
        public readonly static string MASK_HOUR = GetTimeMask();

        /// <summary>
        /// Column and property names treated as sensitive; lookups ignore case ordinally. The set
        /// is public and static, so entries added at run time affect every later call in the
        /// process.
        /// </summary>
        public static HashSet<string> EDUALUNO_SENSITIVE_DATA = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "al_status",
                "al_concelho",
                "al_freguesia",
                "al_datanasc",
                "al_sexo",
                "al_nee",
                "al_morada",
                "al_localidade",
                "al_codpostal",
                "al_codpostallocalidade",
                "al_telefone",
                "al_email",
            };

        /// <summary>
        /// Rewrites a comma-separated column list entry by entry. Each entry is trimmed and
        /// matched, masked columns become a quoted constant aliased to the same name, and unmatched
        /// entries are kept as given, spacing included. Null or whitespace input gives an empty
        /// string.
        /// </summary>
        public static string MaskSensitiveDataFields(string campos)
        {
            string maskedData = string.Empty;

            List<string> selectFields = new List<string>();
            if (!String.IsNullOrWhiteSpace(campos))
            {
                string[] arr = campos.Split(',');
                string maskValue = MaskUtilities.MASK_7;
                foreach (string name in arr)
                {
                    var fieldName = name.Trim();

                    if (fieldName.Equals("IND_FOTO", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // IND_FOTO becomes an empty string constant under its own name.
                        selectFields.Add(" '' as " + fieldName);

                    }
                    else if (fieldName.Equals("al_email", StringComparison.CurrentCultureIgnoreCase)
                        || fieldName.Equals("al_email", StringComparison.CurrentCultureIgnoreCase)
                    )
                    {
                        // MaskEmail receives the column name, not a value; "al_email" has no '@',
                        // so it returns "" and the entry becomes " '' as al_email".
                        selectFields.Add(" '" + MaskEmail(fieldName) + "' as " + fieldName);
                    }
                    else if (fieldName.Equals("al_telefone", StringComparison.CurrentCultureIgnoreCase)
                        || fieldName.Equals("al_telefone", StringComparison.CurrentCultureIgnoreCase)
                    )
                    {
                        // MaskPhone("al_telefone") sees 11 characters with no leading '(', so it
                        // keeps the first 6, giving " 'al_tel" + MASK_6 + "' as al_telefone".
                        selectFields.Add(" '" + MaskPhone(fieldName) + "' as " + fieldName);
                    }
                    else if (EDUALUNO_SENSITIVE_DATA.Contains(fieldName))
                    {
                        // For example, "al_sexo" becomes " '" + MASK_7 + "' as al_sexo".
                        selectFields.Add(" '" + maskValue + "' as " + fieldName);
                    }
                    else
                    {
                        selectFields.Add(name);
                    }

                }

                maskedData = string.Join(",", selectFields.ToArray());
            }

            return maskedData;
        }
        /// <summary>
        /// Masks each public property of targetObj whose name is in fields, matching with that
        /// set's own comparer. Any exception is rethrown, so a matched property without a setter
        /// stops the loop, and properties handled before it stay changed. A null targetObj fails at
        /// the List constructor with ArgumentNullException.
        /// </summary>
        public static void MaskSensitiveDataFields(object targetObj, HashSet<string> fields)
        {
            try
            {
                List<PropertyInfo> props = new List<PropertyInfo>(targetObj?.GetType().GetProperties());

                string maskValue = MaskUtilities.MASK_7;
                foreach (PropertyInfo prop in props)
                {
                    if (fields.Contains(prop.Name))
                    {
                        if (prop.PropertyType == typeof(string))
                        {
                            // Substring match on the name, ignoring case: a name containing
                            // "email" goes to MaskEmail, one containing "tele" to MaskPhone, and
                            // email is checked first.
                            if (prop.Name.IndexOf("email", StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                prop.SetValue(targetObj, MaskEmail((string)prop.GetValue(targetObj, null)?.ToString()), null);
                            }
                            else if (prop.Name.IndexOf("tele", StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                prop.SetValue(targetObj, MaskPhone((string)prop.GetValue(targetObj, null)?.ToString()), null);
                            }
                            else
                            {
                                prop.SetValue(targetObj, maskValue, null);
                            }

                        }
                        else if (prop.PropertyType == typeof(DateTime))
                        {
                            // Both DateTime and DateTime? are set to DateTime.MinValue rather than
                            // null.
                            prop.SetValue(targetObj, DateTime.MinValue, null);
                        }
                        else if (prop.PropertyType == typeof(DateTime?))
                        {
                            prop.SetValue(targetObj, DateTime.MinValue, null);
                        }
                        else if (Nullable.GetUnderlyingType(prop.PropertyType) != null)
                        {
                            // Other nullable value types are cleared to null.
                            prop.SetValue(targetObj, null, null);
                        }
                        else
                        {
                            // Non-nullable value types get their default, such as 0 for int or
                            // false for bool; reference types other than string get null.
                            object nullValue = prop.PropertyType.IsValueType ? Activator.CreateInstance(prop.PropertyType) : null;
                            prop.SetValue(targetObj, nullValue, null);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Same masking as the overload above, but keyed on EDUALUNO_SENSITIVE_DATA. Only the exact
        /// names al_email and al_telefone go to MaskEmail and MaskPhone.
        /// </summary>
        public static void MaskSensitiveDataFields(object targetObj)
        {
            try
            {
                List<PropertyInfo> props = new List<PropertyInfo>(targetObj?.GetType().GetProperties());


                string maskValue = MaskUtilities.MASK_7;
                foreach (PropertyInfo prop in props)
                {
                    if (EDUALUNO_SENSITIVE_DATA.Contains(prop.Name))
                    {
                        if (prop.PropertyType == typeof(string))
                        {
                            if (prop.Name.Equals("al_email", StringComparison.CurrentCultureIgnoreCase))
                            {
                                prop.SetValue(targetObj, MaskEmail((string)prop.GetValue(targetObj, null)?.ToString()), null);
                            }
                            else if (prop.Name.Equals("al_telefone", StringComparison.CurrentCultureIgnoreCase))
                            {
                                prop.SetValue(targetObj, MaskPhone((string)prop.GetValue(targetObj, null)?.ToString()), null);
                            }
                            else
                            {
                                prop.SetValue(targetObj, maskValue, null);
                            }
                        }
                        else if (prop.PropertyType == typeof(DateTime))
                        {
                            prop.SetValue(targetObj, DateTime.MinValue, null);
                        }
                        else if (prop.PropertyType == typeof(DateTime?))
                        {
                            prop.SetValue(targetObj, DateTime.MinValue, null);
                        }
                        else if (Nullable.GetUnderlyingType(prop.PropertyType) != null)
                        {
                            prop.SetValue(targetObj, null, null);
                        }
                        else
                        {
                            object nullValue = prop.PropertyType.IsValueType ? Activator.CreateInstance(prop.PropertyType) : null;
                            prop.SetValue(targetObj, nullValue, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }


        /// <summary>
        /// Keeps a prefix and appends MASK_6; input that is blank or 3 characters or shorter gives
        /// an empty string. "(123) 4567890" starts with '(' and has 13 characters, so "(123) 45" is
        /// kept. "1234567890" keeps "123456", and "123456789" keeps "123".
        /// </summary>
        public static string MaskPhone(string phone)
        {
            string phoneMasked = string.Empty;
            if (!String.IsNullOrWhiteSpace(phone) && phone.Length > 3)
            {
                string start = string.Empty;
                if (phone.StartsWith("(") && phone.Length >= 12)
                {
                    start = phone.Substring(0, 8);
                }
                else if (phone.Length >= 10)
                {
                    start = phone.Substring(0, 6);
                }
                else
                {
                    start = phone.Substring(0, 3);
                }
                string maskValue = MaskUtilities.MASK_6;
                phoneMasked = start + maskValue;
            }
            return phoneMasked;
        }
        public static string MaskEmail(string email)
        {
            string emailMasked = string.Empty;
            if (!String.IsNullOrEmpty(email) && email.IndexOf('@') > 0)
            {
                string[] arr = email.Split('@');
                string maskValue = MaskUtilities.MASK_5;

                string start = arr[0].Length < 2
                    ? arr[0].Substring(0, 1)
                    : (arr[0].Length > 3 ? arr[0].Substring(0, 3) : arr[0].Substring(0, 2));

                emailMasked = start + maskValue + "@" + arr[1];
            }
            return emailMasked;
        }
        private static string GetDateTimeMask()
        {
            return string.Join("/", new string[] { GetNCharsFromCode(2, 0xd7), GetNCharsFromCode(2, 0xd7), GetNCharsFromCode(4, 0xd7) }); ;

        }

        private static string GetTimeMask()
        {
            return string.Join(":", new string[] { GetNCharsFromCode(2, 0xd7), GetNCharsFromCode(2, 0xd7) }); ;
        }

        /// <summary>
        /// Repeats the character for code n times, and n of 0 or less gives an empty string.
        /// ConvertFromUtf32 throws for codes in the surrogate range or above the Unicode range.
        /// </summary>
        public static string GetNCharsFromCode(int n, int code)
        {
            StringBuilder sb = new StringBuilder();
            string c = GetCharByCode(code);
            for (int i = 0; i < n; i++)
            {
                sb.Append(c);
            }
            return sb.ToString();
        }

        private static string GetCharByCode(int code)
        {
            return Char.ConvertFromUtf32(code);
        }
    }
}
