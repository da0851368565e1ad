// The player's part: which view script a prefab carries, by the rules the game's code itself follows, read from its
// compiled calls (each prefab path is a string literal there):
//   a logic XLogic that loads a path as its window (AddNeedResources with EUi, E3DUi or EEasyTouch) carries XDesigner,
//   or the designer it casts its view to where no XDesigner stands, or else the one designer that casts its logic to XLogic;
//   a window's path kept in a field first counts where the field is read;
//   a path loaded as a panel and taken as T (LoadPanel<T>(…, path, …), AddPanelWithPath(path, …).GetComponent<T>(),
//   new DynamicTable<T>(…, path, …), or cast to T) carries T.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

namespace Player
{
    public static class ViewRules
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<short, OpCode> s_opCodes = new Dictionary<short, OpCode>();

        static Type s_panel;
        static Type s_designer;
        static Type s_logic;
        /// <summary>Prefab (its Key) to its view, the first rule found for it.</summary>
        static Dictionary<string, Type> s_views;
        /// <summary>Logic to the designers its code casts its view to.</summary>
        static Dictionary<Type, Type> s_casts;
        /// <summary>Logic to the designer whose code casts its logic to it (null where two do).</summary>
        static Dictionary<Type, Type> s_logicCasts;
        /// <summary>A field to the UI prefab path the code stores in it.</summary>
        static readonly Dictionary<FieldInfo, string> s_fieldPaths = new Dictionary<FieldInfo, string>();

        /// <summary>The view a prefab (by its path) carries, or null where no rule names one.</summary>
        public static Type Find(string path)
        {
            if (s_views == null)
            {
                Read(Scripts.Game);
            }
            Type view;
            return s_views.TryGetValue(Key(path), out view) ? view : null;
        }

        /// <summary>A prefab's package folder and file name: two packages hold prefabs of one name.</summary>
        static string Key(string path)
        {
            return System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(path)) + "/" + System.IO.Path.GetFileNameWithoutExtension(path);
        }

        static void Read(Assembly game)
        {
            foreach (FieldInfo field in typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                OpCode op = (OpCode)field.GetValue(null);
                s_opCodes[op.Value] = op;
            }
            s_panel = Scripts.Find("RENLABEX.Ui.BomberUiPanel");
            s_designer = Scripts.Find("RENLABEX.Ui.BomberUIDesignerBase");
            s_logic = Scripts.Find("RENLABEX.Ui.BomberUiLogicBase");
            var windows = new List<KeyValuePair<string, Type>>();
            Type[] types;
            try
            {
                types = game.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = Array.FindAll(e.Types, t => t != null);
            }
            // Twice: the first reading finds the fields that keep paths, wherever they are stored.
            for (int pass = 0; pass < 2; pass++)
            {
                s_views = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
                s_casts = new Dictionary<Type, Type>();
                s_logicCasts = new Dictionary<Type, Type>();
                windows.Clear();
                foreach (Type type in types)
                {
                    Type owner = type;
                    while (owner.DeclaringType != null)
                    {
                        owner = owner.DeclaringType;
                    }
                    foreach (MethodBase method in type.GetMethods(All))
                    {
                        Scan(method, owner, windows);
                    }
                    foreach (MethodBase method in type.GetConstructors(All))
                    {
                        Scan(method, owner, windows);
                    }
                }
            }
            foreach (KeyValuePair<string, Type> window in windows)
            {
                Type designer = DesignerOf(window.Value, types);
                if (designer != null && !s_views.ContainsKey(window.Key))
                {
                    s_views.Add(window.Key, designer);
                }
            }
        }

        /// <summary>XDesigner for XLogic, else the one designer its code casts to.</summary>
        static Type DesignerOf(Type logic, Type[] types)
        {
            string name = logic.Name.EndsWith("Logic") ? logic.Name.Substring(0, logic.Name.Length - "Logic".Length) + "Designer" : null;
            foreach (Type type in types)
            {
                if (type.Name == name && s_designer.IsAssignableFrom(type))
                {
                    return type;
                }
            }
            Type cast;
            if (s_casts.TryGetValue(logic, out cast))
            {
                return cast;
            }
            return s_logicCasts.TryGetValue(logic, out cast) ? cast : null;
        }

        static void Scan(MethodBase method, Type owner, List<KeyValuePair<string, Type>> windows)
        {
            MethodBody body;
            try
            {
                body = method.GetMethodBody();
            }
            catch (Exception)
            {
                return;
            }
            if (body == null)
            {
                return;
            }
            byte[] il = body.GetILAsByteArray();
            Module module = method.Module;
            Type[] typeArgs = method.DeclaringType.IsGenericType ? method.DeclaringType.GetGenericArguments() : null;
            Type[] methodArgs = method.IsGenericMethod ? method.GetGenericArguments() : null;
            // The UI prefab paths named since the last was taken; the newest last.
            var paths = new List<string>();
            // A path read from a field, newer than the paths above; only a window's load takes it.
            string fieldPath = null;
            int resourceType = -1;
            for (int i = 0; i < il.Length;)
            {
                short code = il[i] == 0xFE ? (short)(0xFE00 | il[i + 1]) : il[i];
                OpCode op;
                if (!s_opCodes.TryGetValue(code, out op))
                {
                    return;
                }
                i += op.Size;
                int token = op.OperandType == OperandType.InlineNone ? 0 : BitConverter.ToInt32(il, Math.Min(i, il.Length - 4));
                i += OperandSize(op.OperandType, il, i);
                if (op == OpCodes.Ldstr)
                {
                    string text = module.ResolveString(token);
                    if (text.StartsWith("Assets/Source_UI/", StringComparison.OrdinalIgnoreCase) && text.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase))
                    {
                        paths.Add(Key(text));
                        fieldPath = null;
                        resourceType = -1;
                    }
                }
                else if (op == OpCodes.Stfld || op == OpCodes.Stsfld || op == OpCodes.Ldfld || op == OpCodes.Ldsfld)
                {
                    FieldInfo field = Resolve(() => module.ResolveField(token, typeArgs, methodArgs));
                    string kept;
                    if (field != null && (op == OpCodes.Stfld || op == OpCodes.Stsfld) && paths.Count > 0)
                    {
                        s_fieldPaths[field] = paths[paths.Count - 1];
                    }
                    else if (field != null && s_fieldPaths.TryGetValue(field, out kept))
                    {
                        fieldPath = kept;
                        resourceType = -1;
                    }
                }
                else if ((paths.Count > 0 || fieldPath != null) && resourceType < 0 && op.Value >= OpCodes.Ldc_I4_0.Value && op.Value <= OpCodes.Ldc_I4_8.Value)
                {
                    resourceType = op.Value - OpCodes.Ldc_I4_0.Value;
                }
                else if ((paths.Count > 0 || fieldPath != null) && (op == OpCodes.Call || op == OpCodes.Callvirt || op == OpCodes.Newobj))
                {
                    MethodBase called = Resolve(() => module.ResolveMethod(token, typeArgs, methodArgs));
                    if (called == null)
                    {
                        continue;
                    }
                    if (called.Name == "AddNeedResources")
                    {
                        // EUi, E3DUi and EEasyTouch load the window itself; its logic's view.
                        bool window = resourceType >= 0 && resourceType <= 2 && s_logic.IsAssignableFrom(owner);
                        if (fieldPath != null)
                        {
                            if (window)
                            {
                                windows.Add(new KeyValuePair<string, Type>(fieldPath, owner));
                            }
                            fieldPath = null;
                        }
                        else if (paths.Count > 0)
                        {
                            if (window)
                            {
                                windows.Add(new KeyValuePair<string, Type>(paths[paths.Count - 1], owner));
                            }
                            paths.RemoveAt(paths.Count - 1);
                        }
                        resourceType = -1;
                    }
                    else if (called.IsGenericMethod && called.GetGenericArguments().Length == 1)
                    {
                        Take(paths, called.GetGenericArguments()[0]);
                    }
                    else if (called.DeclaringType.IsGenericType && called.DeclaringType.Assembly == Scripts.Game && called.DeclaringType.GetGenericArguments().Length == 1)
                    {
                        // A game's list of T made with the path of its items (DynamicTable<T>).
                        Take(paths, called.DeclaringType.GetGenericArguments()[0]);
                    }
                }
                else if (op == OpCodes.Castclass || op == OpCodes.Isinst)
                {
                    Type type = Resolve(() => module.ResolveType(token, typeArgs, methodArgs));
                    if (type != null && s_designer.IsAssignableFrom(type) && s_logic.IsAssignableFrom(owner) && !s_casts.ContainsKey(owner))
                    {
                        s_casts.Add(owner, type);
                    }
                    if (type != null && s_logic.IsAssignableFrom(type) && s_designer.IsAssignableFrom(owner))
                    {
                        Type designer;
                        s_logicCasts[type] = s_logicCasts.TryGetValue(type, out designer) && designer != owner ? null : owner;
                    }
                    if (type != null)
                    {
                        Take(paths, type);
                    }
                }
            }
        }

        /// <summary>The panel paths named before a view type more special than the panel base is taken: that view.</summary>
        static void Take(List<string> paths, Type type)
        {
            if (!s_panel.IsAssignableFrom(type) || type == s_panel || type == s_designer)
            {
                return;
            }
            foreach (string path in paths)
            {
                if (!s_views.ContainsKey(path))
                {
                    s_views.Add(path, type);
                }
            }
            paths.Clear();
        }

        static T Resolve<T>(Func<T> resolve) where T : class
        {
            try
            {
                return resolve();
            }
            catch (Exception)
            {
                return null;
            }
        }

        static int OperandSize(OperandType type, byte[] il, int at)
        {
            switch (type)
            {
                case OperandType.InlineNone:
                    return 0;
                case OperandType.ShortInlineBrTarget:
                case OperandType.ShortInlineI:
                case OperandType.ShortInlineVar:
                    return 1;
                case OperandType.InlineVar:
                    return 2;
                case OperandType.InlineI8:
                case OperandType.InlineR:
                    return 8;
                case OperandType.InlineSwitch:
                    return 4 + 4 * BitConverter.ToInt32(il, at);
                default:
                    return 4;
            }
        }
    }
}
