/*
 * Maps the preference XML onto a PreferenceStructer. Load starts from a fresh PreferenceStructer
 * and overwrites only what the file supplies. It reads the extension lists from attributes of
 * extension, the screen and toolbar flags by property name, and the fore and back colours from one
 * element per colour under color. Save writes the same layout from the current values, plus an
 * application name and version that Load does not read. Both directions find the screen, toolbar
 * and colour members by reflection, so the XML names are the property names.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

using ixmeren.utils.diff;

namespace ixmeren.preferences.xml
{
    /// <summary>
    /// 環境設定XML
    /// <br/>Read when the program starts and written when it closes; a missing or unreadable file,
    /// or a missing value, gives PreferenceStructer's defaults.
    /// </summary>
    static class PreferenceFile
    {
        internal static PreferenceStructer Load(string path)
        {
            PreferenceStructer pref = new PreferenceStructer();
            XElement root;
            try
            {
                root = XDocument.Load(path).Root;
            }
            catch (Exception)
            {
                return pref;
            }

            // A missing element is replaced by an empty one, so ReadList finds no attributes and
            // keeps each default list.
            XElement ext = root.Element("extension") ?? new XElement("extension");
            pref.TypeOfExtension.Binary = ReadList(ext, "binary", pref.TypeOfExtension.Binary);
            pref.TypeOfExtension.Text = ReadList(ext, "text", pref.TypeOfExtension.Text);
            pref.TypeOfExtension.Csv = ReadList(ext, "csv", pref.TypeOfExtension.Csv);
            pref.TypeOfExtension.Tab = ReadList(ext, "tab", pref.TypeOfExtension.Tab);

            // ReadFlags accepts a null element and then changes nothing.
            ReadFlags(root.Element("screen"), pref.Screen);
            ReadFlags(root.Element("toolbar"), pref.Toolbar);

            XElement colors = root.Element("color") ?? new XElement("color");
            foreach (PropertyInfo p in Properties(pref.DiffColor))
            {
                // Each DiffColor property is a Difference object changed in place, so only a fore
                // or back value that reads successfully replaces the default.
                Difference diff = (Difference)p.GetValue(pref.DiffColor);
                XElement el = colors.Element(p.Name) ?? new XElement(p.Name);
                Color color;
                if (ReadColor(el, "fore", out color))
                {
                    diff.ForeColor = color;
                }
                if (ReadColor(el, "back", out color))
                {
                    diff.BackColor = color;
                }
            }
            return pref;
        }

        internal static void Save(string path, PreferenceStructer pref)
        {
            // Every screen, toolbar and colour property found by Properties is written, so a saved
            // file holds a value for each one Load looks for.
            new XDocument(new XElement("preference",
                new XElement("application",
                    new XAttribute("name", pref.AppInfo.Name),
                    new XAttribute("version", pref.AppInfo.Version)),
                new XElement("extension",
                    new XAttribute("binary", PreferenceStructer.GetTypeOfExtension(pref.TypeOfExtension.Binary)),
                    new XAttribute("text", PreferenceStructer.GetTypeOfExtension(pref.TypeOfExtension.Text)),
                    new XAttribute("csv", PreferenceStructer.GetTypeOfExtension(pref.TypeOfExtension.Csv)),
                    new XAttribute("tab", PreferenceStructer.GetTypeOfExtension(pref.TypeOfExtension.Tab))),
                new XElement("screen", Properties(pref.Screen).Select(p => new XAttribute(p.Name, p.GetValue(pref.Screen)))),
                new XElement("toolbar", Properties(pref.Toolbar).Select(p => new XAttribute(p.Name, p.GetValue(pref.Toolbar)))),
                new XElement("color", Properties(pref.DiffColor).Select(p => new XElement(p.Name,
                    new XAttribute("fore", DiffColorInfo.GetColor(((Difference)p.GetValue(pref.DiffColor)).ForeColor)),
                    new XAttribute("back", DiffColorInfo.GetColor(((Difference)p.GetValue(pref.DiffColor)).BackColor))))))).Save(path);
        }

        private static IEnumerable<PropertyInfo> Properties(object target)
        {
            // Only non-public instance properties are listed, so public members of the target are
            // neither read nor written.
            return target.GetType().GetProperties(BindingFlags.Instance | BindingFlags.NonPublic);
        }

        private static List<string> ReadList(XElement el, string name, List<string> current)
        {
            XAttribute attr = el.Attribute(name);
            // An absent attribute keeps the current list; a present one, even if empty, is
            // replaced by what SetTypeOfExtension makes of its text.
            return (attr == null) ? current : PreferenceStructer.SetTypeOfExtension(attr.Value);
        }

        /// <summary>
        /// Sets each flag or mode that the element holds by its property name; others keep theirs.
        /// </summary>
        private static void ReadFlags(XElement el, object target)
        {
            foreach (PropertyInfo p in Properties(target))
            {
                XAttribute attr = (el == null) ? null : el.Attribute(p.Name);
                try
                {
                    if (attr != null)
                    {
                        // Enum properties go through Enum.Parse and all others through bool.Parse.
                        // A value that fails, such as "yes" for a bool, is caught, and the
                        // property keeps its value.
                        p.SetValue(target, p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, attr.Value) : bool.Parse(attr.Value));
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// "R,G,B" through DiffColorInfo.SetColor; false when it is missing or refused.
        /// </summary>
        private static bool ReadColor(XElement el, string name, out Color color)
        {
            color = Color.Empty;
            XAttribute attr = el.Attribute(name);
            try
            {
                // An attribute such as "255,0,0" is split into three strings for SetColor. When
                // the attribute is missing, color stays Empty and false is returned.
                return attr != null && DiffColorInfo.SetColor(out color, attr.Value.Split(','));
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
    }
}
