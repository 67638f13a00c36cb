/*
 * Renders a chat message row for the city view with the chat renderer's BuildMessage.
 * GetChannelTxt maps channel ids 1, 2 and 3 to short tags.
 */
using UnityEngine;

public class UICityMessageRender : UIChatMessageRender
{
    private string GetChannelTxt(ChatValue value)
    {
        switch (value.channelId)
        {
            case 1:
                return "[WR]";
            case 3:
                return "[ff00ff][PR][-]";
            case 2:
                return "[00ff00][UN][-]";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Builds the row as the chat list does.
    /// </summary>
    protected override void CommitData()
    {
        ChatValue value = mData as ChatValue;
        // Data that is not a ChatValue leaves the row unchanged.
        if (value != null)
        {
            BuildMessage(value);
        }
    }
}
