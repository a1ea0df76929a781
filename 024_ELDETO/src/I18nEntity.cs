/*
 * Loads localized texts for each module into a cache. The first request for a module picks the
 * resource from the current UI culture and splits each line at its first '=' into key and text.
 * The instance is then kept for every later request, so the language is fixed when a module first
 * loads. A lookup never fails on a missing key.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace ELDETO
{
    /// <summary>
    /// 国际化文本：每个模块(AI、CI、CO、DI、DO、DEVICE)一个实例，文本取自资源i18n_模块_CN/EN
    /// (UTF-8的"键=文本"行)，中文界面取CN，其余取EN。
    /// </summary>
    class I18nEntity
    {
        private static readonly Dictionary<string, I18nEntity> _instances = new Dictionary<string, I18nEntity>();
        private readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

        private I18nEntity(string module)
        {
            string lang = CultureInfo.CurrentUICulture.Name.StartsWith("zh") ? "CN" : "EN";
            // If the resource is missing, data is null and Encoding.GetString throws, so the
            // module cannot be built.
            byte[] data = (byte[])Properties.Resources.ResourceManager.GetObject("i18n_" + module + "_" + lang);
            using (StringReader reader = new StringReader(Encoding.UTF8.GetString(data)))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int idx = line.IndexOf('=');
                    // idx > 0 skips lines with no '=' and lines that start with '=', which would
                    // give an empty key. The text may hold further '=' signs. If a key repeats,
                    // its last text wins.
                    if (idx > 0)
                    {
                        _texts[line.Substring(0, idx)] = line.Substring(idx + 1);
                    }
                }
            }
        }

        internal static I18nEntity GetInstance(string module)
        {
            // The lock makes concurrent first requests for the same module build and store only
            // one instance.
            lock (_instances)
            {
                I18nEntity i18n;
                if (!_instances.TryGetValue(module, out i18n))
                {
                    i18n = new I18nEntity(module);
                    _instances.Add(module, i18n);
                }
                return i18n;
            }
        }

        /// <summary>
        /// 任务的模块名取自其类名，例如ELDETOAITask为AI。
        /// </summary>
        internal static I18nEntity GetInstance(object task)
        {
            // Both Replace calls act anywhere in the type name, not only on a prefix or suffix.
            return GetInstance(task.GetType().Name.Replace("ELDETO", "").Replace("Task", ""));
        }

        /// <summary>
        /// 没有该键时返回键本身。
        /// </summary>
        internal string GetStr(string key)
        {
            string text;
            return _texts.TryGetValue(key, out text) ? text : key;
        }

        /// <summary>
        /// 不带参数时原样返回文本，其中的{0}留给调用者格式化。
        /// </summary>
        internal string GetFStr(string key, params object[] args)
        {
            // With arguments, a missing key becomes the format string itself.
            return args.Length == 0 ? GetStr(key) : string.Format(GetStr(key), args);
        }
    }
}
