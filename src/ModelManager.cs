using System;
using System.Collections.Generic;

/// <summary>
/// Holds one instance of each model type, made on first use.
/// </summary>
public class ModelManager
{
    private static Dictionary<Type, Model> mModels = new Dictionary<Type, Model>();

    public static T GetModel<T>() where T : Model, new()
    {
        Model model;
        if (!mModels.TryGetValue(typeof(T), out model))
        {
            model = new T();
            mModels.Add(typeof(T), model);
        }
        return (T)model;
    }

    /// <summary>
    /// Destroys every model (observers and data go); the next GetModel makes fresh ones.
    /// </summary>
    public static void Clear()
    {
        List<Model> models = new List<Model>(mModels.Values);
        mModels.Clear();
        foreach (Model model in models)
        {
            try
            {
                model.Destroy();
            }
            catch (Exception e)
            {
                Logger.Log("Error: destroy " + model.GetType().Name + " failed: " + e.Message);
            }
        }
    }
}
