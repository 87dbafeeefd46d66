using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace MelteRio.Language
{
    public static class LanguageChange
    {
        /// <summary>
        /// Applies the form's resources for the culture ("en-US", "zh-TW", "zh-CN") to the form
        /// and every control on it that has resources by its name. Controls made at run time have
        /// none and keep what they show.
        /// </summary>
        public static void Apply(Form form, string culture)
        {
            CultureInfo cultureInfo = new CultureInfo(culture);
            ComponentResourceManager resources = new ComponentResourceManager(form.GetType());
            resources.ApplyResources(form, "$this", cultureInfo);
            ApplyControls(form.Controls, resources, cultureInfo);
        }

        private static void ApplyControls(Control.ControlCollection controls, ComponentResourceManager resources, CultureInfo cultureInfo)
        {
            foreach (Control control in controls)
            {
                resources.ApplyResources(control, control.Name, cultureInfo);
                ApplyControls(control.Controls, resources, cultureInfo);
            }
        }
    }
}
