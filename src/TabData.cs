using UnityEngine;

/// <summary>
/// tab数据结构
/// </summary>
public class TabData
{
    /// <summary>
    /// 按钮索引
    /// </summary>
    public int index;

    /// <summary>
    /// 是否选中
    /// </summary>
    public bool isSelect;

    /// <summary>
    /// icon
    /// </summary>
    public string icon;

    /// <summary>
    /// 标题
    /// </summary>
    public string title;

    /// <summary>
    /// window页面的当前深度
    /// </summary>
    public int depth;

    /// <summary>
    /// 页面
    /// </summary>
    public Window window;

    /// <summary>
    /// 判断是否点击该按钮时是否需要销毁页面
    /// </summary>
    public bool isDestroy;

    /// <summary>
    /// A plain field with no value set here, so it starts as false.
    /// </summary>
    public bool isFlag;

    //当主页面战姬总数小于等于0,需要显示传送屏蔽索引数值大于6的按钮
    //当主页面战姬总数大于0,取消传送屏蔽索引数值大于6的按钮
    public int num;
}
