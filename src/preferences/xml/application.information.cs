/*
 * Holds an application's name and version text, both empty until set.
 */
using System;

namespace ixmeren.preferences.xml
{
    class ApplicationInfo
    {
        internal String Name { get; set; }
        internal String Version { get; set; }

        internal ApplicationInfo()
        {
            this.Name = "";
            this.Version = "";
        }
    }
}
