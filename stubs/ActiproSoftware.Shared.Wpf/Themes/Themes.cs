// Stand-in for the Actipro themes (ActiproSoftware.Windows.Themes, not available): theme catalogs,
// the theme names and the theme manager they are registered with. The theme manager is a renderer:
// the stand-in takes the catalogs and applies no styles.
using System;
using System.Collections.Generic;

namespace ActiproSoftware.Windows.Themes
{
    public enum ThemeName
    {
        Default,
        Generic,
        Office2007Black,
        Office2007Blue,
        Office2007Silver,
        Office2010Black,
        Office2010Blue,
        Office2010Silver,
        Office2013Black,
        Office2013Gray,
        Office2013White,
        Office2016Black,
        Office2016Colorful,
        Office2016DarkGray,
    }

    /// <summary>A resource dictionary and the themes it is merged under.</summary>
    public class ThemedResourceDictionaryReference
    {
        public Uri LocationUri { get; set; }

        public string[] Themes { get; set; }
    }

    /// <summary>The resource dictionaries an assembly supplies to the themes.</summary>
    public abstract class ThemeCatalogBase
    {
        public abstract IEnumerable<ThemedResourceDictionaryReference> DictionaryReferences { get; }
    }

    public static class ThemeManager
    {
        public static void RegisterThemeCatalog(ThemeCatalogBase catalog)
        {
        }
    }
}
