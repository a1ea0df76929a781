// Stand-in for the maker's form localization helper (SeeSharpTools.JY.Localization): re-applies a form's .resx resources for a culture.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace SeeSharpTools.JY.Localization
{
    public static class Localization
    {
        /// <summary>
        /// Applies the resources of formType for the culture lang ("zh-Hans", "en", ...) to the form ("$this") and to
        /// every component the form keeps in a field of its own (controls, tool strip items, columns, ribbon items), the
        /// field name being the resource key as in the designer code.
        /// </summary>
        public static void SetLang(string lang, Control form, Type formType)
        {
            CultureInfo culture = new CultureInfo(lang);
            ComponentResourceManager resources = new ComponentResourceManager(formType);
            form.SuspendLayout();
            resources.ApplyResources(form, "$this", culture);
            foreach (FieldInfo field in formType.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                if (field.GetValue(form) is Component component)
                {
                    resources.ApplyResources(component, field.Name, culture);
                }
            }
            form.ResumeLayout(true);
        }
    }
}
