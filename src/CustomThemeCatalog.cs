/*
 * Declares the resource dictionaries for each theme name, which the theme system in use reads
 * through the overridden DictionaryReferences property. The list is built on the first read of the
 * property and held in a static field, so every instance and every later read returns the same
 * array. Each entry pairs one XAML file under the executing assembly's Scheme/Style folder with
 * the theme names it serves. The Office 2010, 2013 and 2016 themes share one file, and the two
 * Office 2007 entries split their themes across two files.
 */
using ActiproSoftware.Windows;
using ActiproSoftware.Windows.Themes;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace LORRIRIA
{
    /// <summary>
    /// Supplies only the dictionary list; everything else comes from ThemeCatalogBase.
    /// </summary>
    public class CustomThemeCatalog : ThemeCatalogBase
    {
        /// <summary>
        /// Starts null and is filled once by the getter, so it also serves as the "already built"
        /// flag; being static, all catalog instances share it.
        /// </summary>
        private static IEnumerable<ThemedResourceDictionaryReference> dictionaryReferences = null;

        // Specifies a collection of resource dictionary references based on theme
        public override IEnumerable<ThemedResourceDictionaryReference> DictionaryReferences
        {
            // The first call builds the array; later calls skip straight to the return.
            get
            {
                // Null means nothing is built yet. Because the field is never reset, a change to
                // the list below only takes effect in a new process.
                if (dictionaryReferences == null)
                {
                    // Capture the base URI of the executing assembly
                    String baseUri = ResourceHelper.GetLocationUriStringBase(Assembly.GetExecutingAssembly()) + "Scheme/Style/";

                    // Specify all of the referenced resource dictionaries
                    dictionaryReferences = new[] {
						new ThemedResourceDictionaryReference {
							// Paths are appended to the assembly base URI ending in
							// "Scheme/Style/", so each entry names a file relative to that folder.
							// RelativeOrAbsolute accepts whichever form the helper returns. This
							// first file serves both the Default and Generic theme names.
							LocationUri = new Uri(baseUri + "Shared/SolnobexSoftware/CommonStyles.xaml", UriKind.RelativeOrAbsolute),
							Themes = new[] { ThemeName.Default.ToString(), ThemeName.Generic.ToString() },
						},
						new ThemedResourceDictionaryReference {
							LocationUri = new Uri(baseUri + "Shared/SolnobexSoftware/FrameWork.Controls.xaml", UriKind.RelativeOrAbsolute),
							Themes = new[] { ThemeName.Office2007Black.ToString() },
						},
						new ThemedResourceDictionaryReference {
							LocationUri = new Uri(baseUri + "Generic.xaml", UriKind.RelativeOrAbsolute),
							Themes = new[] { ThemeName.Office2010Blue.ToString(), 
                                  ThemeName.Office2010Black.ToString(), 
                                  ThemeName.Office2010Silver.ToString(),
                                  ThemeName.Office2013Black.ToString(), 
                                  ThemeName.Office2013White.ToString(), 
                                  ThemeName.Office2013Gray.ToString(),
                                  ThemeName.Office2016Black.ToString(), 
                                  ThemeName.Office2016Colorful.ToString(), 
                                  ThemeName.Office2016DarkGray.ToString(),
                          },
                        },
                        // Office2007
						new ThemedResourceDictionaryReference {
							LocationUri = new Uri(baseUri + "Office2007.xaml", UriKind.RelativeOrAbsolute),
							Themes = new[] { ThemeName.Office2007Blue.ToString(), ThemeName.Office2007Silver.ToString() },
						},
					};
                }

                // Returns the cached array, the same instance on every call after the first.
                return dictionaryReferences;
            }
        }
    }
}
