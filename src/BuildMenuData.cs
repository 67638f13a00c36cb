/*
 * Plain menu entry holding an id, a target page name and an untyped payload that receivers must
 * cast.
 */
using UnityEngine;

public class BuildMenuData
{
    public string id;
    //要进入的页面
    public string name;
    //接收传数数据
    public object data;
}
