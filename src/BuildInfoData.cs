/*
 * Plain class, not a protobuf contract, that names a building module and level and whether that
 * level is the next one.
 */
using UnityEngine;
public class BuildInfoData
{
    public string module;
    public int level;
    //true=下一等级,false=当前等级
    public bool isNext;
}
