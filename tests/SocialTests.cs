/*
 * Drives the game with scripted player commands from the town and checks two outputs of each run.
 * The first is the screen text, where every dumped object appears as its path with a label,
 * sprite, input or state. The second is the server's request log, one request per line, each
 * starting with its module,action pair. Each scenario opens its own GameRun with Debug set and
 * disposes it when the using block ends, so nothing carries over between tests. Counting log lines
 * with a given prefix is how a test proves that a refused action sent nothing.
 */
using System.Linq;
using Xunit;

/// <summary>
/// Chat, friends, invitations, mail and rankings (J46–J51), reached from the town as a player does.
/// </summary>
public class SocialTests
{
    [Fact]
    public void J46_ChatOnWorldAndFamilyChannels()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // Commands run in order in one session, and each show appends a dump to the returned
            // text, so later assertions can match what was on screen at any step, not only at the
            // end.
            string screen = run.PlayAtHome("click More", "click MoreMenu/Friend", "click Friend/Window/Canvas/btnClose",
                "show UIRoot/City/AnchorBottomLeft", "click AnchorBottomLeft/Chat", "show UIRoot/City/Chat",
                "click ButtonSend", "click TabFamily", "type ChatInput hi family", "click ButtonSend", "show UIRoot/LabelAlert",
                "click TabWorld", "type ChatInput Hello all", "click ButtonSend", "show UIRoot/City/Chat/ChatArea",
                "click other/Head#3", "show UIRoot/ChatUserPopup", "click btnFriend",
                "click other/Head#3", "click btnPrivate", "show UIRoot/City/Chat/TabMenu/TabPrivate", "type ChatInput See you there", "click ButtonSend");
            // Two messages pushed while the chat was closed: the city line shows the last and counts them.
            Assert.Contains("AnchorBottomLeft/Chat/MessageNumber/Label label=\"2\"", screen);
            Assert.Contains("MessageRender/other/Msg label=\"[00ff00][url=1:1:12000001][Iron Sword][-][-]\"", screen);
            Assert.Contains("MessageRender/other/Name label=\"Ma Chao\"", screen);
            Assert.Contains("other/Msg label=\"[666666]Selling iron, cheap![-]\"", screen);
            Assert.Contains("other/Msg label=\"[00ff00][url=1:1:12000001][Iron Sword][-][-]\"", screen);
            Assert.Contains("TabMenu/TabAll [on]", screen);
            // Nothing typed, and the family channel without a family: the game's messages, no request.
            Assert.Contains("label=\"Please enter a message\"", screen);
            Assert.Contains("label=\"Join a family first\"", screen);
            Assert.Contains("13,1 {channelId: 1, playerName: ", run.Received);
            Assert.Contains("msg: Hello all", run.Received);
            // Four sends are clicked (empty, family, world, private) and only two reach the
            // server: the world message and the private one.
            Assert.Equal(2, run.Received.Split('\n').Count(l => l.StartsWith("13,1 ")));
            // The answer pushed on (110,1) shows; its sender's card offers friendship.
            Assert.Contains("other/Msg label=\"[666666]Welcome! Anyone for the arena tonight?[-]\"", screen);
            Assert.Contains("ChatUserPopup(Clone)/Info/lbName label=\"Ma Chao\"", screen);
            Assert.Contains("ChatUserPopup(Clone)/Info/lbPlace label=\"Luoyang2 region\"", screen);
            // The card's btnFriend turns the sender's name into a friend request, 17,2.
            Assert.True(run.Got("17,2 {name: Ma Chao}"));
            // The card's private chat: the private tab, and the message sent to him.
            Assert.Contains("TabMenu/TabPrivate [on]", screen);
            // Passing Received as the message prints the whole request log if this check fails;
            // channel 3 carries the card's player as tname.
            Assert.True(run.Got("13,1 {channelId: 3, playerName: Zhao Yun, msg: See you there, specilId: , tname: Ma Chao}"), run.Received);
        }
    }

    [Fact]
    public void J47_ManageFriends()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // Path prefixes for the friend list and the applications popup, joined with renderer
            // names below.
            const string list = "UIRoot/City/Friend/FriendView/ScrollView/ListContent/";
            const string popup = "FriendViewPopup(Clone)/ScrollView/ListContent/";
            // The first btnAdd runs with an empty search box and must only raise the alert; the
            // second sends the typed name.
            string screen = run.PlayAtHome("click More", "click MoreMenu/Friend", "show UIRoot/City/Friend/FriendView",
                "click Search/btnAdd", "show UIRoot/LabelAlert", "type Search/Input Cao Cao", "click Search/btnAdd",
                "click btnApply", "show UIRoot/City/Friend/FriendViewPopup", "click " + popup + "FriendItemRenderer0/send",
                "click btnRefuseAll", "click FriendViewPopup(Clone)/btnClose",
                "click " + list + "FriendItemRenderer1/delete", "click btnYes",
                "click " + list + "FriendItemRenderer0/hero", "show UIRoot/ChatUserPopup");
            Assert.Contains("FriendItemRenderer0/heroShow/Label label=\"Name: Ma Chao\nPlace: Luoyang\nPower: 5200\nFamily\"", screen);
            Assert.Contains("FriendItemRenderer1/hero/Level label=\"18\"", screen);
            Assert.Contains("btnApply/Label label=\"Applications (2)\"", screen);
            Assert.Contains("label=\"Enter a player's name\"", screen);
            // Exactly one 17,2 line proves the empty search sent no request.
            Assert.Single(run.Received.Split('\n'), l => l.StartsWith("17,2 "));
            Assert.True(run.Got("17,2 {name: Cao Cao}"));
            Assert.Contains("FriendViewPopup(Clone)/ScrollView/ListContent/FriendItemRenderer1/heroShow/Label label=\"Name: Gan Ning", screen);
            Assert.Contains("FriendItemRenderer0/send/Label label=\"Accept\"", screen);
            // Accepting one application sends its id with is_batch 0; refusing all sends is_batch
            // 1 with apply_id 0.
            Assert.True(run.Got("17,4 {is_batch: 0, apply_id: 10004}"));
            Assert.True(run.Got("17,5 {is_batch: 1, apply_id: 0}"));
            // Deleting row 1 and confirming with btnYes sends that friend's id, 10003.
            Assert.True(run.Got("17,6 {del_uid: 10003}"));
            Assert.Contains("ChatUserPopup(Clone)/Info/lbName label=\"Ma Chao\"", screen);
        }
    }

    [Fact]
    public void J48_InviteFriendsAndEnterACode()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // Setting tab 4 holds the invitations: both reward-step buttons are clicked, the
            // invite is sent twice (once before and once after btnCopy), and then a code is typed
            // into EnterView.
            string screen = run.PlayAtHome("click More", "click MoreMenu/Setting", "click TabItemRender4",
                "show UIRoot/City/Setting/TabView4", "click button#1", "click button#2",
                "click btnInvideFB", "click btnInvite", "show UIRoot/LabelAlert", "click InvideFBFriendPopup(Clone)/btnClose",
                "click btnCopy", "click btnInvideFB", "click btnInvite", "show UIRoot/LabelAlert",
                "click background/EnterCode", "type EnterView/background/Input ZX81", "show UIRoot/City/Setting/TabView4/background/window");
            Assert.Contains("InvideFriendView/InvideCode label=\"ZY7K2Q\"", screen);
            Assert.Contains("InvideRewardItemRender1/lbTitle label=\"Invite 3 friends. (3/3)\"", screen);
            Assert.Contains("InvideRewardItemRender0/button/label label=\"Claimed\"", screen);
            // Only the reached, unclaimed step can be claimed; inviting sends the shown code, copied or not.
            Assert.Single(run.Received.Split('\n'), l => l.StartsWith("17,9 "));
            Assert.True(run.Got("17,9 {num: 3}"));
            // Splitting on the invite call and subtracting one counts its occurrences: three
            // pieces mean two calls, one per btnInvite click.
            Assert.Equal(2, screen.Split("ExtraFunction invite:ZY7K2Q").Length - 1);
            Assert.Contains("label=\"Invitation sent\"", screen);
            // The typed code is sent with no click after the typing step.
            Assert.True(run.Got("17,8 {code: ZX81}"));
            // Once the code has gone out, the InvidedView appears in the window, naming Ma Chao.
            Assert.Contains("InvidedView/background/lbCharacter label=\"Name: Ma Chao\"", screen);
        }
    }

    [Fact]
    public void J49_ReadClaimDeleteAndWatchMail()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            const string sys = "UIRoot/City/Mail/TabView0/";
            string screen = run.PlayAtHome("click More", "click MoreMenu/Mail", "show UIRoot/City/Mail",
                "click MailHeadItemRenderer0", "click btnGet", "show " + sys + "Content",
                "click MailHeadItemRenderer1", "click TabView0/Content/btnDelete", "click TabView0/btnDeleteRead",
                "click TabItemRender1", "click MailHeadItemRenderer0", "show UIRoot/City/Mail/TabView1/Content", "click lbContent");
            Assert.Contains("TabItemRender1/Flag/Label label=\"1\"", screen);
            // Mail 0 still shows its unread icon in the first dump, taken before it is opened.
            Assert.Contains(sys + "ScrollView/ListContent/MailHeadItemRenderer0/icon sprite=unread", screen);
            Assert.Contains(sys + "Content/lbTitle label=\"Welcome, lord\"", screen);
            Assert.Contains(sys + "Content/Reward/ListContent/ItemItemRender0/lbNum label=\"500\"", screen);
            // Opening mail 101 sends 20,2 and claiming its reward sends 20,7, both with type 0 for
            // this tab.
            Assert.True(run.Got("20,2 {type: 0, id: 101}"));
            Assert.True(run.Got("20,7 {type: 0, id: 101}"));
            // Cuts the screen at the last dump under TabView0, the one taken after claiming, and
            // requires that btnGet no longer appears there; the trailing space keeps child paths
            // such as btnGet/Label from matching.
            Assert.DoesNotContain(sys + "Content/btnGet ", screen.Substring(screen.LastIndexOf("> show " + sys)));
            Assert.True(run.Got("20,4 {id: 102, type: 0}"));
            // Deleting all read mail sends only the tab type, with no id.
            Assert.True(run.Got("20,5 {type: 0}"));
            Assert.Contains("TabView1/Content/lbContent label=\"Ma Chao attacked your city and was beaten back.\n[url=bk201]", screen);
            // Clicking the content follows its url tag: bk201 becomes the battle_key of a 77,2
            // request.
            Assert.True(run.Got("77,2 {battle_key: bk201}"));
        }
    }

    [Fact]
    public void J50_WriteMail()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // Replies to the first mail on tab 2; the first btnSend runs with empty fields and
            // must only raise the alert.
            string screen = run.PlayAtHome("click More", "click MoreMenu/Mail", "click TabItemRender2", "click MailHeadItemRenderer0",
                "click btnReply", "click btnSend", "show UIRoot/LabelAlert", "type Title/Input Re: Alliance", "type Content/Input Gladly",
                "click btnSend", "click btnFriend", "click MailLabelItemRenderer1", "show UIRoot/City/Mail/TabView3",
                "click btnReview", "show UIRoot/MailReviewPopup", "click MailReviewPopup(Clone)/btnClose", "click btnFamily", "show UIRoot/LabelAlert");
            Assert.Contains("label=\"Please enter some text\"", screen);
            // One 20,3 line proves the empty send reached no server.
            Assert.Single(run.Received.Split('\n'), l => l.StartsWith("20,3 "));
            Assert.True(run.Got("20,3 {to_user: Ma Chao, title: Re: Alliance, content: Gladly}"));
            // The new-mail push that follows makes the game fetch the player mail again.
            Assert.Equal(3, run.Received.Split('\n').Count(l => l.StartsWith("20,1 {type: 1}")));
            // btnFriend and the label list fill the recipient field, with the names joined by a
            // comma and no space.
            Assert.Contains("TabView3/To/Input input=\"Ma Chao,Huang Zhong\"", screen);
            Assert.Contains("MailReviewItemRenderer0/titleBg/text label=\"Re: Alliance?\"", screen);
            Assert.Contains("MailReviewItemRenderer1/nameBg/text label=\"Huang Zhong\"", screen);
            Assert.Contains("label=\"Join a family first\"", screen);
            // btnFamily without a family gives the alert and no 20,8 request.
            Assert.False(run.Got("20,8 "));
        }
    }

    [Fact]
    public void J51_RankingsAndPlayerCard()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // Prefix for the ranking rows, which each tab refills with its own renderer type.
            const string rows = "UIRoot/City/Ranking/RankingView/ScrollView/ListContent/";
            string screen = run.PlayAtHome("click More", "click MoreMenu/Ranking", "show UIRoot/City/Ranking",
                "click RankingOptionItemRender1", "show " + rows, "click RankingOptionItemRender2",
                "click RankingUserPowerItemRender1/Btn", "show UIRoot/ArenaPlayerInfoPopup");
            Assert.Contains(rows + "RankingFamilyItemRender1/LblFamilyName label=\"Shu Han\"", screen);
            Assert.Contains(rows + "ProsperityItemRender0/LblNickName label=\"Huang Zhong\"", screen);
            Assert.Contains(rows + "ProsperityItemRender2/Bg sprite=GreenBar", screen);
            // Each of the three ranking tabs visited sends its own list request with an empty
            // body.
            Assert.True(run.Got("23,1 {}") && run.Got("23,2 {}") && run.Got("23,3 {}"));
            // Row 1's button asks for that player's card by user id; the popup shows Ma Chao at
            // place 2.
            Assert.True(run.Got("23,4 {deuserid: 10002}"));
            Assert.Contains("ArenaPlayerInfoPopup(Clone)/LblName label=\"Ma Chao\"", screen);
            Assert.Contains("ArenaPlayerInfoPopup(Clone)/LblFormationInfo label=\"Square Formation\"", screen);
            Assert.Contains("ArenaPlayerInfoPopup(Clone)/LblRankingNum label=\"2\"", screen);
            Assert.Contains("ListContent/HeroItemRender0/Name label=\"Zhang Fei\"", screen);
        }
    }
}
