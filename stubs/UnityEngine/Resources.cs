// Stand-in for Unity's engine API, written for this project (not Unity's code): Resources.Load from the
// Resources folder beside the program, and the reader of the project's XML prefab layouts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Loads SceneRunner.ResourcesPath/&lt;path&gt;.prefab (a layout: a GameObject asset, not in the scene),
    /// .xml/.txt/.json (TextAsset), .png (Texture2D) or .wav (AudioClip). A zero-byte file is a blank placeholder.
    /// Results are cached per path; nothing found gives null.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static readonly string[] s_Extensions = { ".prefab", ".xml", ".txt", ".json", ".png", ".wav" };

        public static Object Load(string path)
        {
            if (s_Cache.TryGetValue(path, out Object cached) && cached != null)
                return cached;
            foreach (string extension in s_Extensions)
            {
                string file = Path.Combine(SceneRunner.ResourcesPath, path + extension);
                if (File.Exists(file))
                {
                    Object asset = LoadFile(file, extension);
                    if (asset.m_Name == "")
                    {
                        // Named after the file, except a layout, which names its root itself.
                        asset.m_Name = Path.GetFileName(path);
                    }
                    s_Cache[path] = asset;
                    return asset;
                }
            }
            return null;
        }

        internal static void Clear() => s_Cache.Clear();

        static Object LoadFile(string file, string extension)
        {
            byte[] data = File.ReadAllBytes(file);
            switch (extension)
            {
                case ".prefab":
                    return data.Length == 0 ? new GameObject("", false) : PrefabReader.Read(file);
                case ".png":
                    // Width and height are read from the PNG header; the pixels are not decoded.
                    return data.Length < 24 ? new Texture2D(1, 1) : new Texture2D(BigEndian(data, 16), BigEndian(data, 20));
                case ".wav":
                    // Length from a canonical 44-byte PCM header: data size over bytes per second; blank: 0.
                    AudioClip clip = new AudioClip();
                    clip.m_Length = data.Length < 44 ? 0f : BitConverter.ToInt32(data, 40) / (float)BitConverter.ToInt32(data, 28);
                    return clip;
                default:
                    TextAsset text = new TextAsset();
                    text.m_Text = File.ReadAllText(file);
                    return text;
            }
        }

        static int BigEndian(byte[] data, int at) => (data[at] << 24) | (data[at + 1] << 16) | (data[at + 2] << 8) | data[at + 3];
    }

    /// <summary>
    /// Reads a prefab layout:
    /// &lt;GameObject name="..." components="TypeName ..." active="false" member="value"&gt; with child GameObject
    /// elements. Component types are found by simple name in the loaded assemblies. Any other attribute sets the
    /// public field or property of that name on the first of the object's components (Transform first) that has
    /// one; "TypeName.member" picks the component by type name instead (for a member such as a UILabel field called
    /// "name"). Values: names of objects in the same layout for GameObject, Transform and component types
    /// (space-separated for arrays and List&lt;T&gt;; the first object of that name in document order, or "Parent/Child"
    /// for the child at that path; for a component type, that object's component of the type), "x y" / "x y z" for
    /// Vector2 / Vector3, "r g b a" for Color, enum member names, and numbers, bools and strings. A layout error
    /// throws a FormatException naming the file.
    /// </summary>
    static class PrefabReader
    {
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        internal static GameObject Read(string file)
        {
            XElement root = XDocument.Load(file).Root;
            List<KeyValuePair<GameObject, XElement>> objects = new List<KeyValuePair<GameObject, XElement>>();
            Dictionary<string, GameObject> byName = new Dictionary<string, GameObject>();
            GameObject asset = Build(root, null, objects, byName, file);
            // References are resolved once the whole tree exists, so a field may name an object further down.
            foreach (KeyValuePair<GameObject, XElement> pair in objects)
            {
                foreach (XAttribute attribute in pair.Value.Attributes())
                {
                    string member = attribute.Name.LocalName;
                    if (member != "name" && member != "components" && member != "active")
                        Set(pair.Key, member, attribute.Value, byName, file);
                }
            }
            return asset;
        }

        static GameObject Build(XElement element, Transform parent, List<KeyValuePair<GameObject, XElement>> objects, Dictionary<string, GameObject> byName, string file)
        {
            if (element.Name.LocalName != "GameObject")
                throw new FormatException(file + ": unexpected element <" + element.Name.LocalName + ">");
            GameObject go = new GameObject((string)element.Attribute("name") ?? "GameObject", false);
            if ((object)parent != null)
            {
                go.transform.m_Parent = parent;
                parent.m_Children.Add(go.transform);
            }
            objects.Add(new KeyValuePair<GameObject, XElement>(go, element));
            byName.TryAdd(go.name, go);
            foreach (string typeName in Split((string)element.Attribute("components") ?? ""))
            {
                Type type = FindType(typeName);
                if (type == null)
                    throw new FormatException(file + ": no component type named '" + typeName + "'");
                if (type != typeof(Transform))
                    go.AddComponent(type);
            }
            go.m_ActiveSelf = !(element.Attribute("active") is XAttribute active) || bool.Parse(active.Value);
            foreach (XElement child in element.Elements())
                Build(child, go.transform, objects, byName, file);
            return go;
        }

        static void Set(GameObject go, string member, string text, Dictionary<string, GameObject> byName, string file)
        {
            string typeName = null;
            int dot = member.IndexOf('.');
            if (dot >= 0)
            {
                typeName = member.Substring(0, dot);
                member = member.Substring(dot + 1);
            }
            foreach (Component c in go.m_Components)
            {
                if (typeName != null && !IsNamed(c.GetType(), typeName))
                    continue;
                // The most derived declaration first, so a field that hides an inherited member (a UILabel "name") wins.
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                {
                    foreach (MemberInfo m in t.GetMember(member, MemberTypes.Field | MemberTypes.Property, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    {
                        if (m is FieldInfo f && !f.IsInitOnly)
                        {
                            f.SetValue(c, Convert(text, f.FieldType, byName, file, member));
                            return;
                        }
                        if (m is PropertyInfo p && p.SetMethod != null && p.SetMethod.IsPublic)
                        {
                            p.SetValue(c, Convert(text, p.PropertyType, byName, file, member));
                            return;
                        }
                    }
                }
            }
            throw new FormatException(file + ": no component of '" + go.name + "' has a settable public member '" + member + "'");
        }

        static bool IsNamed(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                if (type.Name == name)
                    return true;
            }
            return false;
        }

        static object Convert(string text, Type type, Dictionary<string, GameObject> byName, string file, string member)
        {
            try
            {
                if (type == typeof(string))
                    return text;
                if (typeof(Object).IsAssignableFrom(type))
                    return Reference(text.Trim(), type, byName);
                if (type.IsArray)
                {
                    string[] parts = Split(text);
                    Array array = Array.CreateInstance(type.GetElementType(), parts.Length);
                    for (int i = 0; i < parts.Length; i++)
                        array.SetValue(Convert(parts[i], type.GetElementType(), byName, file, member), i);
                    return array;
                }
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    IList list = (IList)Activator.CreateInstance(type);
                    foreach (string part in Split(text))
                        list.Add(Convert(part, type.GetGenericArguments()[0], byName, file, member));
                    return list;
                }
                if (type.IsEnum)
                    return Enum.Parse(type, text.Trim());
                if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Color))
                {
                    float[] f = Array.ConvertAll(Split(text), s => float.Parse(s, CultureInfo.InvariantCulture));
                    if (type == typeof(Vector2))
                        return new Vector2(f[0], f[1]);
                    if (type == typeof(Vector3))
                        return new Vector3(f[0], f[1], f[2]);
                    return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1f);
                }
                return System.Convert.ChangeType(text.Trim(), type, CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (!(e is FormatException && e.Message.StartsWith(file)))
            {
                throw new FormatException(file + ": bad value '" + text + "' for " + member + " (" + type.Name + "): " + e.Message, e);
            }
        }

        static Object Reference(string name, Type type, Dictionary<string, GameObject> byName)
        {
            // "Parent/Child" names the child of that path below the named object, for names that repeat.
            int slash = name.IndexOf('/');
            GameObject go = slash > 0 && byName.TryGetValue(name.Substring(0, slash), out GameObject top)
                ? top.transform.Find(name.Substring(slash + 1))?.gameObject : byName.GetValueOrDefault(name);
            if ((object)go == null)
                throw new InvalidOperationException("no object named '" + name + "' in the layout");
            if (type.IsAssignableFrom(typeof(GameObject)))
                return go;
            Component c = typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
            if ((object)c == null)
                throw new InvalidOperationException("'" + name + "' has no " + type.Name);
            return c;
        }

        static string[] Split(string text) => text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);

        /// <summary>
        /// The non-abstract component type of that simple name, from the loaded assemblies that can hold one; when
        /// it is not there, the entry assembly's references are loaded first and searched again.
        /// </summary>
        internal static Type FindType(string name)
        {
            if (!s_Types.TryGetValue(name, out Type type))
            {
                type = Search(name);
                if (type == null)
                {
                    LoadReferencedAssemblies();
                    type = Search(name);
                }
                if (type != null)
                    s_Types[name] = type;
            }
            return type;
        }

        static Type Search(string name)
        {
            Assembly engine = typeof(Component).Assembly;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly != engine && Array.TrueForAll(assembly.GetReferencedAssemblies(), r => r.Name != engine.GetName().Name))
                    continue;
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                Type found = Array.Find(types, t => t != null && t.Name == name && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
                if (found != null)
                    return found;
            }
            return null;
        }

        // Loads what the entry assembly and the loaded ones reference, directly or through others (the framework's
        // own left out): under a test runner the entry assembly is the runner's, and the game's references matter.
        static void LoadReferencedAssemblies()
        {
            HashSet<string> seen = new HashSet<string>();
            Queue<AssemblyName> queue = new Queue<AssemblyName>(Assembly.GetEntryAssembly()?.GetReferencedAssemblies() ?? new AssemblyName[0]);
            Array.ForEach(AppDomain.CurrentDomain.GetAssemblies(), a => Array.ForEach(a.GetReferencedAssemblies(), queue.Enqueue));
            while (queue.Count > 0)
            {
                AssemblyName name = queue.Dequeue();
                if (!seen.Add(name.Name) || name.Name.StartsWith("System") || name.Name.StartsWith("Microsoft") || name.Name == "netstandard")
                    continue;
                try
                {
                    Array.ForEach(Assembly.Load(name).GetReferencedAssemblies(), queue.Enqueue);
                }
                catch (Exception)
                {
                    // An assembly that cannot be loaded holds none of the game's components.
                }
            }
        }
    }
}
