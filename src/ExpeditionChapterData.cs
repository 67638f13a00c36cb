/*
 * Holds one expedition chapter's XML record and whether it is selected.
 */
using UnityEngine;

//章节数据
public class ExpeditionChapterData
{
    public XmlExpeditionChapter xml;

    public bool isSelected;
}
