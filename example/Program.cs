// The example host: it does the CAD host's part. It loads MXEH as the host does, reads a design
// file into the active model, hands in the road-design stand-in, and runs key-ins from standard
// input: the add-in's, "properties N" and "snap N".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Bentley.Civil.MX;
using Bentley.ECObjects.Instance;
using Bentley.Geometry;
using Bentley.Internal.MicroStation.ElementHandler;
using Bentley.Internal.MicroStation.Elements;
using Bentley.MicroStation;
using Bentley.Properties;
using MXEH;
using RoadDesign;

/// <summary>
/// Plays the host against the add-in. LoadAddIn has to run before RunKeyin, because it sets s_addIn
/// and returns the key-in tree that RunKeyin walks.
/// </summary>
public static class Program
{
    /// <summary>
    /// Stays null until LoadAddIn runs; RunKeyin finds add-in command types through it.
    /// </summary>
    private static Assembly s_addIn = null;

    public static void Main(string[] args)
    {
        // The add-in is loaded and its InstanceOnLoad objects are created before the design file
        // is read. args[0] is required, and with no arguments this throws
        // IndexOutOfRangeException.
        XElement keyinTree = LoadAddIn();
        CivilHandlerManager.AddHandler(ReadDesignFile(args[0]));
        string line;
        // Each line of standard input is one key-in, run until end of input, with results written
        // to standard output.
        while (null != (line = Console.ReadLine()))
        {
            RunKeyin(line, keyinTree, Console.Out);
        }
    }

    /// <summary>
    /// Creates the add-in through its IntPtr constructor and each of its [InstanceOnLoad] classes,
    /// and gives back its key-in tree.
    /// </summary>
    public static XElement LoadAddIn()
    {
        s_addIn = Assembly.Load("MXEH");
        // First throws if no type in the assembly carries AddInAttribute.
        Type addInType = s_addIn.GetTypes().First(type => null != type.GetCustomAttribute<AddInAttribute>());
        // The IntPtr constructor is reached through NonPublic binding, and IntPtr.Zero stands in
        // for the native descriptor.
        Activator.CreateInstance(addInType, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { IntPtr.Zero }, null);
        // Each InstanceOnLoad type is built through its public parameterless constructor, and the
        // object is not kept, so any registration has to happen inside that constructor.
        foreach (Type type in s_addIn.GetTypes().Where(type => null != type.GetCustomAttribute<InstanceOnLoadAttribute>()))
        {
            Activator.CreateInstance(type);
        }
        // KeyinTree must name an embedded resource exactly; if it does not, the stream is null and
        // XElement.Load throws.
        using (Stream stream = s_addIn.GetManifestResourceStream(addInType.GetCustomAttribute<AddInAttribute>().KeyinTree))
        {
            return XElement.Load(stream);
        }
    }

    /// <summary>
    /// Fills the active model with the file's elements and gives back its master strings.
    /// </summary>
    public static MasterStrings ReadDesignFile(string path)
    {
        MasterStrings masterStrings = new MasterStrings();
        ActiveModel.Elements.Clear();
        foreach (string line in File.ReadLines(path))
        {
            // The first word gives the line's kind and the rest are key=value fields. For example,
            // "master model=A string=B points=0,0,0;1,0,0" adds one master string with two points.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (0 == words.Length || words[0].StartsWith("#"))
            {
                continue;
            }
            // Split with a count of 2 keeps any later '=' inside the value. A word without '='
            // makes pair[1] throw, and a repeated key makes ToDictionary throw.
            Dictionary<string, string> field = words.Skip(1).Select(word => word.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]);
            // Master lines only feed the returned MasterStrings and never become elements.
            if ("master" == words[0])
            {
                masterStrings.Add(field["model"], field["string"], ReadPoints(field["points"]));
                continue;
            }
            // Any other first word builds an element. id, level, locked and points are required,
            // and a missing one throws KeyNotFoundException.
            Element element = new Element(UInt64.Parse(field["id"])) { Level = field["level"], IsLocked = Boolean.Parse(field["locked"]) };
            element.Points.AddRange(ReadPoints(field["points"]));
            string record;
            // TryGetValue leaves record null when the field is absent, so no case matches and the
            // element carries no MX record; an unknown record value has the same result.
            field.TryGetValue("record", out record);
            switch (record)
            {
                case "string":
                    element.AppData.Add(new MXStringRecord { ModelName = field["model"], StringName = field["string"], DrawingObject = field["drawing"], Subreference = field["subref"] });
                    break;
                case "qva":
                    element.AppData.Add(new QVARecord
                    {
                        MXString = new MXString { ModelName = field["model"], StringName = field["string"] },
                        QVAInfo = new QVAInfo
                        {
                            Origin = ReadPoints(field["origin"])[0],
                            IsRestricted = Boolean.Parse(field["restricted"]),
                            IsBaseline = Boolean.Parse(field["baseline"]),
                            IsReversed = Boolean.Parse(field["reversed"]),
                            StartRestriction = ReadDouble(field["start"]),
                            EndRestriction = ReadDouble(field["end"]),
                            Datum = ReadDouble(field["datum"]),
                            Exaggeration = ReadDouble(field["exaggeration"]),
                            Summit = ReadDouble(field["summit"]),
                            Sag = ReadDouble(field["sag"])
                        }
                    });
                    break;
                case "qve":
                    element.AppData.Add(new QVERecord
                    {
                        MXString = new MXString { ModelName = field["model"], StringName = field["string"] },
                        QVEInfo = new QVEInfo
                        {
                            SurfaceName = field["surface"],
                            Origin = ReadPoints(field["origin"])[0],
                            IsReversed = Boolean.Parse(field["reversed"]),
                            IsBaseline = Boolean.Parse(field["baseline"]),
                            Exaggeration = ReadDouble(field["exaggeration"]),
                            Datum = ReadDouble(field["datum"])
                        }
                    });
                    break;
            }
            // Elements keep file order, and RunKeyin's lookup takes the first element with a
            // matching id, so a duplicate id hides the later element.
            ActiveModel.Elements.Add(element);
        }
        return masterStrings;
    }

    private static double ReadDouble(string text)
    {
        // The invariant culture makes '.' the decimal mark on every machine, so ',' stays free to
        // separate coordinates.
        return Double.Parse(text, CultureInfo.InvariantCulture);
    }

    private static List<DPoint3d> ReadPoints(string text)
    {
        // ';' separates points and ',' separates coordinates, so "1,2,3;4,5,6" gives (1,2,3) and
        // (4,5,6). Fewer than three numbers in a point throws, and numbers past the third are
        // ignored.
        return text.Split(';').Select(point => point.Split(',').Select(ReadDouble).ToArray()).Select(xyz => new DPoint3d(xyz[0], xyz[1], xyz[2])).ToList();
    }

    /// <summary>
    /// Runs one key-in: the host's "properties N" or "snap N", or one of the add-in's, matched
    /// word by word in its key-in tree, with the rest of the line as the method's argument.
    /// </summary>
    public static void RunKeyin(string line, XElement keyinTree, TextWriter output)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (0 == words.Length)
        {
            return;
        }
        // Host key-ins are matched case-insensitively before the tree is searched, so an add-in
        // key-in whose first word is one of these is never reached.
        string hostKeyin = words[0].ToLowerInvariant();
        if ("properties" == hostKeyin || "snap" == hostKeyin)
        {
            // The line needs exactly one argument, compared with the id's decimal text, so "snap
            // 007" or "snap 7 8" prints "no element" even where element 7 exists.
            Element element = ActiveModel.Elements.FirstOrDefault(candidate => 2 == words.Length && candidate.Id.ToString() == words[1]);
            if (null == element)
            {
                output.WriteLine("no element {0}", String.Join(" ", words.Skip(1)));
            }
            else if ("snap" == hostKeyin)
            {
                // The points come from the first snap handler that adds topology, otherwise from
                // the element itself, and each is printed on its own line.
                SnapManager.Snap(element).ForEach(point => output.WriteLine(point));
            }
            else
            {
                // Each category label is followed by its values, indented, as display label and
                // value.
                foreach ((string Label, List<IECPropertyValue> Values) category in PropertyManager.Instance.GetPane(element))
                {
                    output.WriteLine(category.Label);
                    category.Values.ForEach(value => output.WriteLine("  {0}: {1}", value.Property.DisplayLabel, value.Value));
                }
            }
            return;
        }

        // Each word descends to a child Keyword whose Name matches it case-insensitively, stopping
        // at the first word that matches none. In a tree with Keyword "a" holding Keyword "b", "A
        // b c" uses two words and passes "c".
        XElement node = keyinTree;
        int used = 0;
        while (used < words.Length)
        {
            XElement next = node.Elements("Keyword").FirstOrDefault(keyword => 0 == String.Compare((string)keyword.Attribute("Name"), words[used], true));
            if (null == next)
            {
                break;
            }
            node = next;
            used++;
        }
        // The deepest matched node must carry a Command, so a line that stops at the root or at an
        // intermediate keyword is reported as unknown.
        string command = (string)node.Attribute("Command");
        if (null == command)
        {
            output.WriteLine("unknown key-in: {0}", line.Trim());
            return;
        }
        // The text before the last dot is the full type name and the text after it is the method
        // name. The method is invoked as static with one string: the unused words joined by single
        // spaces, or an empty string when every word was used. A type name the add-in lacks makes
        // GetType return null and the call throw.
        int dot = command.LastIndexOf('.');
        s_addIn.GetType(command.Substring(0, dot)).GetMethod(command.Substring(dot + 1)).Invoke(null, new object[] { String.Join(" ", words.Skip(used)) });
    }
}
