/*
 * Reads the attributes attached to enum members, with a few string helpers beside them.
 * GetEnumDescription is the main lookup: it returns a member's Description text, or its name when
 * there is none. EnumResourceDescriptionAttribute extends DescriptionAttribute, so the same call
 * fetches localized text for members marked with it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Resources;
using ESPORT.Attributes;
using ESPORT.Resources;

namespace ESPORT.Enums
{
  public static class EnumExtensions
  {
    /// <summary>
    ///   Get the text for a specific attribute for an Enum
    /// </summary>
    public static TAttribute GetAttribute<TAttribute> (this Enum enumValue)
      where TAttribute : Attribute
    {
      // Undefined values such as (MyEnum)99 give a numeric name that GetMember cannot find, so
      // First throws. A defined member without the attribute returns null.
      var memInfo = enumValue.GetType ().GetMember (enumValue.ToString ()).First ();
      return memInfo.GetCustomAttribute<TAttribute> ();
    }

    public static string GetAmaNameSpaceUri (this FormulariosTiposPergunta enumValue)
    {
      // intervalo de QUESTIONÁRIOS AMA
      if (enumValue < FormulariosTiposPergunta.NIC || enumValue > FormulariosTiposPergunta.NumeroTelemovel)
      {
        return null;
      }

      var memInfo = typeof (FormulariosTiposPergunta).GetMember (enumValue.ToString ()).FirstOrDefault ();
      if (memInfo != null)
      {
        var nsAtt = (AmaNameSpaceAttribute) memInfo.GetCustomAttributes (typeof (AmaNameSpaceAttribute), false).FirstOrDefault ();
        return nsAtt?.URI;
      }

      return null;
    }

    /// <summary>
    /// Entries are upper-case and keep the leading dot.
    /// </summary>
    public static readonly List<string> ImageExtensions = new List<string>
    {
      ".JPG", ".JPE", ".BMP", ".GIF", ".PNG"
    };

    public static bool IsImageFileExtension (this string ext)
    {
      // The input is upper-cased first, so ".png" matches but "png" does not. A null input gives
      // false.
      return ImageExtensions.Contains (ext?.ToUpperInvariant ());
    }

    public static bool CaseInsensitiveContains (this string text, string value, StringComparison stringComparison = StringComparison.CurrentCultureIgnoreCase)
    {
      // An empty value returns true because IndexOf gives 0. A null text throws.
      return text.IndexOf (value, stringComparison) >= 0;
    }

    public static string GetEnumDescription (this Enum enumValue)
    {
      var fi = enumValue.GetType ().GetField (enumValue.ToString ());

      if (fi != null)
      {
        // DescriptionAttribute subclasses are matched too, so the overridden Description runs.
        var attributes = (DescriptionAttribute[]) fi.GetCustomAttributes (typeof (DescriptionAttribute), false);

        return (attributes.Length > 0) ? attributes[0].Description : enumValue.ToString ();
      }
      else
      {
        return enumValue.ToString ();
      }
    }
  }

  public class EnumResourceDescriptionAttribute : DescriptionAttribute
  {
    private readonly string _resourceKey;
    private readonly ResourceManager _resource;

    public EnumResourceDescriptionAttribute (string resourceKey, Type resourceType)
    {
      this._resource = new ResourceManager (resourceType);
      this._resourceKey = resourceKey;
    }

    public override string Description
    {
      get
      {
        var displayName = _resource.GetString (_resourceKey);
        // A key with no resource text comes back wrapped, so "Foo" gives "[[Foo]]".
        return string.IsNullOrEmpty (displayName) ? string.Format ("[[{0}]]", _resourceKey) : displayName;
      }
    }
  }
}
