using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using UnityEngine;

/// <summary>
/// Loads the hot-update assembly (SLGLibrary) and binds components to its classes: a component is
/// bound to one object of the class with the component's simple name (namespace SLGLibrary
/// preferred), made with a constructor that takes the component, else a parameterless one.
/// </summary>
public class ScriptManager
{
    public const string Namespace = "SLGLibrary";

    private static ScriptManager mInstance;

    public static ScriptManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new ScriptManager();
            }
            return mInstance;
        }
    }

    private class Binding
    {
        public object script;
        public bool started;
    }

    private Assembly mAssembly;
    private Dictionary<string, Type> mTypes = new Dictionary<string, Type>();
    private ConditionalWeakTable<object, Binding> mBindings = new ConditionalWeakTable<object, Binding>();

    public Assembly Assembly
    {
        get { return mAssembly; }
    }

    /// <summary>
    /// Loads the assembly from the bytes of the bundle's "SLGLibrary.dll.bytes" (and its symbols if
    /// given). Components bound before this stay unbound until they call again.
    /// </summary>
    public void LoadLSharp(TextAsset dll, TextAsset pdb)
    {
        if (dll == null || dll.bytes == null)
        {
            Logger.Log("Error: no script assembly to load");
            return;
        }
        mAssembly = pdb != null && pdb.bytes != null ? Assembly.Load(dll.bytes, pdb.bytes) : Assembly.Load(dll.bytes);
        mTypes.Clear();
        Logger.Log("Load script " + mAssembly.FullName);
    }

    /// <summary>
    /// Finds a class of the script assembly by simple name; null when there is none. Without a
    /// loaded assembly, an SLGLibrary assembly already in the process is used.
    /// </summary>
    public Type FindType(string name)
    {
        Type type;
        if (mTypes.TryGetValue(name, out type))
        {
            return type;
        }
        Assembly assembly = mAssembly;
        if (assembly == null)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.GetName().Name == Namespace)
                {
                    assembly = a;
                    break;
                }
            }
            if (assembly == null)
            {
                return null;
            }
        }
        type = assembly.GetType(Namespace + "." + name);
        if (type == null)
        {
            foreach (Type t in assembly.GetTypes())
            {
                if (t.Name == name && !t.IsNested)
                {
                    type = t;
                    break;
                }
            }
        }
        if (type != null || mAssembly != null)
        {
            mTypes[name] = type;
        }
        return type;
    }

    /// <summary>
    /// Makes an object of the script class name for owner: constructor (owner) when the class has
    /// one taking owner's type, else the parameterless one; null when there is no such class.
    /// </summary>
    public object CreateInstance(string name, object owner)
    {
        Type type = FindType(name);
        if (type == null || type.IsAbstract)
        {
            return null;
        }
        BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        ConstructorInfo empty = null;
        foreach (ConstructorInfo ctor in type.GetConstructors(flags))
        {
            ParameterInfo[] ps = ctor.GetParameters();
            if (ps.Length == 1 && owner != null && ps[0].ParameterType.IsAssignableFrom(owner.GetType()))
            {
                return Construct(ctor, new object[] { owner });
            }
            if (ps.Length == 0)
            {
                empty = ctor;
            }
        }
        if (empty != null)
        {
            return Construct(empty, new object[0]);
        }
        Logger.Log("Warning: script " + name + " has no constructor for " + (owner != null ? owner.GetType().Name : "null"));
        return null;
    }

    /// <summary>
    /// The script object bound to component (made on the first call); null when there is none.
    /// </summary>
    public object Bind(Component component)
    {
        Binding binding = GetBinding(component);
        return binding.script;
    }

    /// <summary>
    /// Calls the method name of the script object bound to component. "Start" runs once per
    /// component, whether it comes from the engine's Start or from a call by name.
    /// </summary>
    public object Call(Component component, string name, object[] args)
    {
        Binding binding = GetBinding(component);
        if (name == "Start")
        {
            if (binding.started)
            {
                return null;
            }
            binding.started = true;
        }
        if (binding.script == null)
        {
            return null;
        }
        return Invoke(binding.script, name, args);
    }

    private Binding GetBinding(Component component)
    {
        Binding binding;
        if (!mBindings.TryGetValue(component, out binding))
        {
            binding = new Binding();
            mBindings.Add(component, binding);
        }
        if (binding.script == null && FindType(component.GetType().Name) != null)
        {
            binding.script = CreateInstance(component.GetType().Name, component);
        }
        return binding;
    }

    /// <summary>
    /// Calls target's method name (public or not) with args: the overload with as many parameters
    /// as args that accepts them, else the one with the fewest parameters (extra args dropped,
    /// missing ones given their defaults). Null args means none. A missing method is logged and
    /// gives null; an exception of the method is passed on.
    /// </summary>
    public static object Invoke(object target, string name, object[] args)
    {
        if (target == null)
        {
            return null;
        }
        if (args == null)
        {
            args = new object[0];
        }
        MethodInfo best = null;
        MethodInfo fewest = null;
        for (Type type = target.GetType(); type != null && best == null; type = type.BaseType)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (MethodInfo method in type.GetMethods(flags))
            {
                if (method.Name != name || method.IsGenericMethodDefinition)
                {
                    continue;
                }
                ParameterInfo[] ps = method.GetParameters();
                if (ps.Length == args.Length && Accepts(ps, args))
                {
                    best = method;
                    break;
                }
                if (fewest == null || ps.Length < fewest.GetParameters().Length)
                {
                    fewest = method;
                }
            }
        }
        MethodInfo chosen = best ?? fewest;
        if (chosen == null)
        {
            Logger.Log("Warning: " + target.GetType().Name + " has no method " + name);
            return null;
        }
        ParameterInfo[] parameters = chosen.GetParameters();
        object[] values = new object[parameters.Length];
        for (int i = 0; i < parameters.Length; i++)
        {
            Type pt = parameters[i].ParameterType;
            if (i < args.Length)
            {
                values[i] = Convert(args[i], pt);
            }
            else if (parameters[i].HasDefaultValue)
            {
                values[i] = parameters[i].DefaultValue;
            }
            else
            {
                values[i] = pt.IsValueType ? Activator.CreateInstance(pt) : null;
            }
        }
        try
        {
            return chosen.Invoke(target, values);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            throw;
        }
    }

    private static bool Accepts(ParameterInfo[] ps, object[] args)
    {
        for (int i = 0; i < ps.Length; i++)
        {
            Type pt = ps[i].ParameterType;
            object arg = args[i];
            if (arg == null ? (pt.IsValueType && Nullable.GetUnderlyingType(pt) == null) : !pt.IsInstanceOfType(arg) && !(arg is IConvertible && (pt.IsPrimitive || pt.IsEnum)))
            {
                return false;
            }
        }
        return true;
    }

    private static object Convert(object arg, Type type)
    {
        if (arg == null)
        {
            return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
        }
        if (type.IsInstanceOfType(arg))
        {
            return arg;
        }
        if (type.IsEnum)
        {
            return Enum.ToObject(type, arg);
        }
        if (arg is IConvertible && type.IsPrimitive)
        {
            return System.Convert.ChangeType(arg, type);
        }
        return arg;
    }

    private static object Construct(ConstructorInfo ctor, object[] args)
    {
        try
        {
            return ctor.Invoke(args);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            throw;
        }
    }
}
