using System;
using System.Diagnostics;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using Bentley.Civil.CivilEntity;
using Bentley.Civil.MX;
using Bentley.MicroStation.XmlObjectModels;

// Represents an MDL Add-In.
[Bentley.MicroStation.AddIn(MdlTaskID="MXEH", KeyinTree="MXEH.commands.xml")]
public class MXEHAddIn : Bentley.MicroStation.AddIn
{
    private MXEHAddIn(System.IntPtr mdlDescIn)
        : base(mdlDescIn)
    {
        // The host constructs the add-in, so Instance only becomes usable once this constructor
        // has run.
        s_singleton = this;
    }

    /// <summary>
    /// Singleton instance
    /// </summary>
    internal static MXEHAddIn Instance
    {
        get
        {
            // Callers that run before the host has loaded the add-in get an exception, never null.
            if (null == s_singleton)
                throw new System.Exception("Singleton not exist!");
            return s_singleton;
        }
    }

    /// <summary>
    /// Tell the main add-in class that it can share the lifetime of system add-in class, so the main add-in class exits when system add-in class exits
    /// </summary>
    /// <returns></returns>
    private static Bentley.ResourceManagement.IMatchLifetime GetInstance()
    {
        // Returning the system add-in ties this add-in's lifetime to it, so both exit together.
        return Bentley.MicroStation.SystemAddIn.Instance;
    }

    /// <summary>
    /// Get localized strings from resx file.
    /// </summary>
    /// <param name="key"> The key name of the localized strings</param>
    /// <returns> Localized resource string. The string "XX-key-XX" is returned if localized string does not exist in the resx file</returns>
    internal static string GetLocalizedString(string key)
    {
        // The resource manager is built on first use and then reused for every later lookup.
        if (null == s_stringResourceManager)
        {
            s_stringResourceManager = new System.Resources.ResourceManager ("MXEH.LocalizableStrings", System.Reflection.Assembly.GetExecutingAssembly());
        }
        System.String localizedString = s_stringResourceManager.GetString(key);
        if (null == localizedString)
        {
            System.Diagnostics.Debug.WriteLine("Can't find string ", key);
        }
        // A missing key yields a visible marker instead of null, e.g. key "Title" gives
        // "XX-Title-XX".
        return null != localizedString ? localizedString : String.Format("XX-{0}-XX", key);
    }

    private static MXEHAddIn s_singleton = null;
    private static System.Resources.ResourceManager s_stringResourceManager = null;
}
