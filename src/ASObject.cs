using System.Collections.Generic;

/// <summary>
/// String-keyed bag of values: a request sent by SocketManager (written as an AMF3 object), a
/// response (response["data"] = the decoded reply) or SDK data. Reading a key that is absent gives
/// null instead of throwing (ActionResult.Check and the models rely on that).
/// </summary>
public class ASObject : Dictionary<string, object>
{
    public ASObject()
    {
    }

    public ASObject(IDictionary<string, object> values) : base(values)
    {
    }

    public new object this[string key]
    {
        get
        {
            object value;
            return key != null && TryGetValue(key, out value) ? value : null;
        }
        set
        {
            base[key] = value;
        }
    }
}
