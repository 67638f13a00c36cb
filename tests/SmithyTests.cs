/*
 * Runs scripted sessions for the tavern, the FanXian building, the Smithy tabs and the bag,
 * through GameRun. AtSmithy puts in front of a script the steps that open the Smithy window on a
 * chosen tab, starting from Home. Play can rewrite the game's reply files before the commands run.
 * Unlike ProgressTests, the assertions search the whole screen output, not single shows, and a
 * request's effect is checked in the received log. Some checks count request lines, so a refused
 * action shows up as a message with no request behind it.
 */
using System.Linq;
using Xunit;

/// <summary>
/// Recruiting, smithy and bag jobs (J20–J26): the Tavern and FanXian buildings, the Smithy's tabs
/// (strengthen, compose, enchant) and the Bag navigation button, each reached from Home.
/// </summary>
public class SmithyTests
{
    /// <summary>From Home: the Smithy's menu "Upgrade" (its window at tab 0), then tab `tab`.</summary>
    static string[] AtSmithy(int tab, params string[] commands) => GameRun.AtHome(new[]
    {
        "click BuildTransform/Smithy", "click Smithy/BuildMenuPopup(Clone)/CircleList/menu1",
        "click Smithy/Window/ScrollView/ListContent/TabItemRender" + tab,
    }.Concat(commands).ToArray());

    /// <summary>
    /// Runs commands on a game whose replies are edited by (file, old, new) triples (an empty old text
    /// writes new as the whole file); gives the output and what the server received.
    /// </summary>
    static string Play(out string received, string[] commands, params string[] edits)
    {
        // The run starts without reply overrides. Edits are registered with Answer before Play, so
        // every command already sees them.
        using (GameRun run = new GameRun { Debug = true })
        {
            // Edits are read three at a time as (file, old, new). A length that is not a multiple
            // of three runs past the end and throws.
            for (int i = 0; i < edits.Length; i += 3)
            {
                // An empty old text makes new the whole reply. Otherwise GameRun.Reply rewrites
                // the file's own text, so ("1_2.json", "\"level\": 12,", "\"level\": 11,") gives
                // 1_2.json with that level changed to 11.
                run.Answer(edits[i], edits[i + 1] == "" ? edits[i + 2] : GameRun.Reply(edits[i], edits[i + 1], edits[i + 2]));
            }
            string screen = run.Play(commands);
            received = run.Received;
            return screen;
        }
    }

    /// <summary>
    /// Tab 1 strengthens the second piece once and then ten times, and then picks the fourth piece
    /// and tries again.
    /// </summary>
    [Fact]
    public void J23_StrengthenOnceAndTenTimes()
    {
        string received;
        // The second show of TabView1 comes after the ten-times strengthen, so it prints the new
        // level and silver.
        string screen = Play(out received, AtSmithy(1, "show UIRoot/City/Smithy/TabView1", "click SmithyItemEquipmentRender1", "click TabView1/Button", "show UIRoot/LabelAlert",
            "click Info/BtnTen", "show UIRoot/LabelAlert", "show UIRoot/City/Smithy/TabView1", "click SmithyItemEquipmentRender3", "show UIRoot/City/Smithy/TabView1/Info/LblName", "click TabView1/Button", "show UIRoot/LabelAlert"));
        // Path prefix of tab 1. Each check below searches the whole output, across every show.
        const string view = "UIRoot/City/Smithy/TabView1/";
        // Row 0 starts at Lv.3, and the info panel prices one strengthen at 400 silver.
        Assert.Contains(view + "ScrollView/ListContent/SmithyItemEquipmentRender0/LblLv label=\"Lv.3\"", screen);
        Assert.Contains(view + "Info/LblCost label=\"Cost: 400 silver\"", screen);
        Assert.Contains("label=\"Strengthened to Lv.1\"", screen);
        // Ten-times strengthen raises the piece to Lv.11, and the list and silver line reflect it.
        Assert.Contains("label=\"Critical strengthen! Now Lv.11\"", screen);
        Assert.Contains(view + "ScrollView/ListContent/SmithyItemEquipmentRender1/LblLv label=\"Lv.11\"", screen);
        Assert.Contains(view + "Info/LblSilver label=\"Silver: 51600\"", screen);
        // The fourth piece (the bag's Dragon Blade) is at the lord's level already: the game says so and asks nothing.
        Assert.Contains(view + "Info/LblName label=\"[ff00ff]Dragon Blade[-]\"", screen);
        Assert.Contains("label=\"Equipment can't be stronger than your lord level\"", screen);
        // Opening tab 1 asks for the type 1 list. Then comes one strengthen (5,7) and one
        // ten-times strengthen (5,15), both for tid 9002.
        Assert.Contains("5,6 {type: 1}", received);
        Assert.Contains("5,7 {tid: 9002}", received);
        Assert.Contains("5,15 {tid: 9002}", received);
        // The fourth piece's refusal leaves no request naming tid 9007.
        Assert.DoesNotContain("tid: 9007", received);
    }

    /// <summary>
    /// The script first tries row 1, which is short of shards, and then composes row 0.
    /// </summary>
    [Fact]
    public void J24_ComposeEquipment()
    {
        string received;
        string screen = Play(out received, AtSmithy(2, "show UIRoot/City/Smithy/TabView2", "click SmithyComposeItemRender1", "click BtnCompose",
            "show UIRoot/LabelAlert", "click SmithyComposeItemRender0", "click BtnCompose", "show UIRoot"));
        // Path prefix of the compose list, which sits under ScrollView/List rather than
        // ListContent.
        const string list = "UIRoot/City/Smithy/TabView2/ScrollView/List/";
        // The counts are "have/need" and wrapped in different color tags: row 0 has 7 of 5 and row
        // 1 has 3 of 8.
        Assert.Contains(list + "SmithyComposeItemRender0/LblComposeCount label=\"[00ff00]7/5[-]\"", screen);
        Assert.Contains(list + "SmithyComposeItemRender1/LblComposeCount label=\"[ff0000]3/8[-]\"", screen);
        Assert.Contains(list + "SmithyComposeItemRender0/LblName2 label=\"Knight Sword\"", screen);
        // 3 of 8 mail shards: the game's message, no request.
        Assert.Contains("label=\"Not enough shards\"", screen);
        Assert.Contains("label=\"Composed: [0088ff]Knight Sword[-]\"", screen);
        // Composing uses 5 of row 0's 7 shards, which leaves 2 of 5 in the short color.
        Assert.Contains(list + "SmithyComposeItemRender0/LblComposeCount label=\"[ff0000]2/5[-]\"", screen);
        // Opening tab 2 asks for the type 2 list. The compose request carries the shard id and
        // count as array_str.
        Assert.Contains("5,6 {type: 2}", received);
        Assert.Contains("5,8 {array_str: 12100001,5}", received);
        // Exactly one compose request is sent, because the refused row 1 adds none.
        Assert.Single(received.Split('\n').Where(l => l.StartsWith("5,8 ")));
    }

    /// <summary>
    /// BtnWash is pressed four times and sends two requests. The first press comes before any piece
    /// is chosen. The second press, after choosing piece 3 and a god stone, washes and is then
    /// replaced. The third press finds no stone. The fourth press comes after TglBuy, washes and is
    /// then kept.
    /// </summary>
    [Fact]
    public void J25_EnchantEquipment()
    {
        string received;
        string screen = Play(out received, AtSmithy(3, "click BtnWash", "show UIRoot/LabelAlert", "click BtnEquip",
            "click SmithyEnchantEquipView(Clone)/ItemScrollView/ListContent/EquipmentItemRender3", "click BtnRock",
            "click EquipmentPanel1/ScrollView/ListContent/SmithyGodRockItemRender0/EquipmentItemRender", "click BtnWash", "show UIRoot/City/Smithy/TabView3",
            "click BtnReplace", "show UIRoot/LabelAlert", "click BtnWash", "show UIRoot/LabelAlert", "click TglBuy", "click BtnWash", "click BtnKeep", "show UIRoot"));
        // Path prefix of tab 3, used for the old and new attribute lines.
        const string view = "UIRoot/City/Smithy/TabView3/";
        Assert.Contains("label=\"Choose a piece of equipment first\"", screen);
        Assert.Contains(view + "LblNew label=\"New: Physical attack 12%, Health 300\"", screen);
        Assert.Contains("label=\"New attributes kept\"", screen);
        // The only stone is used up: without the gem tick the game says so and asks nothing.
        Assert.Contains("label=\"No enchant stone: tick to buy one with gems\"", screen);
        Assert.Contains("label=\"Old attributes kept\"", screen);
        Assert.Contains(view + "LblOld label=\"Current: Physical attack 12%, Health 300\"", screen);
        // The first wash names the two stone tids and is_tick 0, and the Replace after it is sent
        // as type 1.
        Assert.Contains("5,9 {tid: 9007, tid1: 9013, tid2: 9014, is_tick: 0, is_lock: 0}", received);
        Assert.Contains("5,10 {tid: 9007, type: 1}", received);
        // After TglBuy, the wash sends is_tick 1 with both stone tids 0, and the Keep after it is
        // sent as type 2.
        Assert.Contains("5,9 {tid: 9007, tid1: 0, tid2: 0, is_tick: 1, is_lock: 0}", received);
        Assert.Contains("5,10 {tid: 9007, type: 2}", received);
        // Only two wash requests reach the log, so the two refused presses sent none.
        Assert.Equal(2, received.Split('\n').Count(l => l.StartsWith("5,9 ")));
    }

    /// <summary>
    /// Lowering the lord level in 1_2.json from 12 to 11 leaves tab 2 in the Smithy's tab list and
    /// drops tab 3.
    /// </summary>
    [Fact]
    public void J24_J25_TabsNeedTheirLevel()
    {
        string received;
        string screen = Play(out received, AtSmithy(1, "show UIRoot/City/Smithy/Window"), "1_2.json", "\"level\": 12,", "\"level\": 11,");
        Assert.Contains("ListContent/TabItemRender2", screen);
        Assert.DoesNotContain("ListContent/TabItemRender3", screen);
    }

    /// <summary>
    /// In the bag, the script uses items from tab 3, then uses and sells one on tab 1. It
    /// batch-sells twice, once with no kind chosen and once with a kind and a quality chosen. It
    /// then expands the bag and shows an item in chat.
    /// </summary>
    [Fact]
    public void J26_UseOpenSellExpandShow()
    {
        string received;
        string screen = Play(out received, GameRun.AtHome("click Navigations/Bag", "show UIRoot/City/Bag/Content/LblNum",
            "click Bag/Window/ScrollView/ListContent/TabItemRender3", "show UIRoot/City/Bag/Content",
            "click Bag/Content/ScrollView/List/ItemItemRender5", "show UIRoot/ItemDescPopup", "click Grid/btnUse", "show UIRoot/LabelAlert",
            "click Bag/Content/ScrollView/List/ItemItemRender0", "click Grid/btnUse", "show UIRoot/LabelAlert",
            "click Bag/Content/ScrollView/List/ItemItemRender4", "show UIRoot/ItemDescPopup(Clone)/Grid", "click Grid/btnUse", "show UIRoot/LabelAlert",
            "click Bag/Window/ScrollView/ListContent/TabItemRender1", "click Bag/Content/ScrollView/List/ItemItemRender0", "click Grid/btnUse",
            "show UIRoot/LabelAlert", "click Grid/btnSell", "show UIRoot/LabelAlert", "click Bag/Content/BtnSell", "click btnConfirm", "show UIRoot/LabelAlert",
            "click Bag/Content/BtnSell", "click FirstToggle/Equip", "click FirstToggle/Item", "click ScondToggle/D", "click btnConfirm", "show UIRoot/LabelAlert",
            "click Bag/Content/BtnExpand", "click Alert(Clone)/grid/btnYes", "click Bag/Content/ScrollView/List/ItemItemRender0",
            "click ItemDescPopup(Clone)", "click Bag/Content/BtnShow", "show UIRoot/LabelAlert", "show UIRoot/City/Bag"));
        // Item 5 on tab 3 holds 5, and its description popup names the item.
        Assert.Contains("Bag/Content/ScrollView/List/ItemItemRender5/lbNum label=\"5\"", screen);
        Assert.Contains("ItemDescPopup(Clone)/lbName label=\"[ffffff]Silver Pouch[-]\"", screen);
        // Using that item reports the gold gained.
        Assert.Contains("label=\"Got: Gold x1000\"", screen);
        // Shards can't be opened: the server's answer, in the game's words.
        Assert.Contains("label=\"This item can't be opened\"", screen);
        // For item 4, the popup's Use button reads Claim, and using it reports "Item claimed".
        Assert.Contains("ItemDescPopup(Clone)/Grid/btnUse/Label label=\"Claim\"", screen);
        Assert.Contains("label=\"Item claimed\"", screen);
        // Equipment isn't used from the bag: the game's message, no request.
        Assert.Contains("label=\"Equipment, skill books and drugs are used on heroes\"", screen);
        // The item used and then sold on tab 1 is sold for 150 silver.
        Assert.Contains("label=\"Sold for 150 silver\"", screen);
        // The first batch sell is refused until a kind and a quality are chosen. The second sells
        // for 40 silver.
        Assert.Contains("label=\"Choose a kind and a quality\"", screen);
        Assert.Contains("label=\"Sold for 40 silver\"", screen);
        // After the expand, the slot count reads 11/101.
        Assert.Contains("Bag/Content/LblNum label=\"Slots: 11/101\"", screen);
        Assert.Contains("label=\"Item shown in chat\"", screen);
        // Two use requests, one open request (5,5), one single sale and one batch sale with ";"
        // between tid,count pairs, then the expand (5,4) and the chat show.
        Assert.Contains("5,13 {tid: 9003, num: 1}", received);
        Assert.Contains("5,13 {tid: 9011, num: 1}", received);
        Assert.Contains("5,5 {tid: 9015}", received);
        Assert.Contains("5,3 {array_str: 9002,1}", received);
        Assert.Contains("5,3 {array_str: 9003,4;9004,40}", received);
        Assert.Contains("5,4 {}", received);
        Assert.Contains("13,2 {channelId: 1, item_type: 1, tid: 9006}", received);
        // No use request is sent for tid 9002, which leaves the bag through the single sale
        // instead.
        Assert.DoesNotContain("5,13 {tid: 9002", received);
    }

    /// <summary>A lord who owns Huang Zhong (3 stars) and the server's answer to his evocation.</summary>
    static readonly string[] OwnHuangZhong =
    {
        "2_1.json", "\"status\": 1 }\n    ]", "\"status\": 1 },\n      { \"id\": 504, \"user_id\": 10001, \"hero_id\": 11000012, \"star\": 3, \"quality_id\": 3, \"level\": 4, \"skill_lv\": 1, \"talent_id_arr\": \"\", \"status\": 1 }\n    ]",
        "2_11.hero_id=11000012.json", "", "{ \"type\": \"ResultConscribeValue\", \"data\": { \"actionResult\": { \"status\": 1, \"result\": 1, \"msg\": \"\" }, "
            + "\"heroList\": [{ \"id\": 504, \"user_id\": 10001, \"hero_id\": 11000012, \"star\": 4, \"quality_id\": 3, \"level\": 4, \"commander_added\": 6, \"strength_added\": 8, \"intelligence_added\": 4, \"status\": 1 }], "
            + "\"crystal\": { \"id\": 1, \"user_id\": 10001, \"b_num\": 0, \"p_num\": 3, \"status\": 1 } } }",
    };

    /// <summary>
    /// OwnHuangZhong holds two edits. The first inserts a hero 504 entry after the last hero in
    /// 2_1.json. The second replaces the whole of 2_11.hero_id=11000012.json (its old text is
    /// empty) with a reply that raises him to 4 stars. Play receives them as six separate strings.
    /// </summary>
    [Fact]
    public void J20_SummonAndEvokeHeroes()
    {
        string received;
        // The order is evoke, which pops up a success, then a summon that is blocked by lord
        // level, then a short summon that offers an exchange, then the exchange itself and a
        // retried summon.
        string screen = Play(out received, GameRun.AtHome("click BuildTransform/Tavern", "click Tavern/BuildMenuPopup(Clone)/CircleList/menu0",
            "show UIRoot/City/Tavern/TabView1", "click TavernSummonItemRenderer1", "click TabView1/up", "show UIRoot/TavernEvoctionSuccessPopup(Clone)",
            "click TavernEvoctionSuccessPopup(Clone)", "click TavernSummonItemRenderer2", "click TabView1/up", "show UIRoot/LabelAlert",
            "click TavernSummonItemRenderer0", "click TabView1/up", "show UIRoot/TavernExchangePopup(Clone)", "click TavernExchangePopup(Clone)/BtnExchange",
            "show UIRoot/LabelAlert", "click TabView1/up", "show UIRoot"), OwnHuangZhong[0], OwnHuangZhong[1], OwnHuangZhong[2], OwnHuangZhong[3], OwnHuangZhong[4], OwnHuangZhong[5]);
        // Path prefix of the summon list rows.
        const string list = "UIRoot/City/Tavern/TabView1/EquipmentPanel/ScrollView/ListContent/";
        Assert.Contains(list + "TavernSummonItemRenderer0/Body/lbName label=\"Ma Chao\"", screen);
        Assert.Contains(list + "TavernSummonItemRenderer0/Price1/lbPrice label=\"2\"", screen);
        // The crystal line before the exchange reads 50 purple and 3 orange.
        Assert.Contains("TabView1/LblCrystal label=\"Crystals: 50 purple, 3 orange\"", screen);
        // "3 → 4" pairs the star from the edited 2_1.json with the one in the replaced evoke
        // reply.
        Assert.Contains("TavernEvoctionSuccessPopup(Clone)/LblStar label=\"Stars 3 → 4\"", screen);
        // Lu Bu needs lord level 30: the game says so and asks nothing.
        Assert.Contains("label=\"Summon at lord level 30\"", screen);
        // The first summon attempt for row 0 is short of crystals and opens the exchange popup.
        // The exchange sends 2,18.
        Assert.Contains("TavernExchangePopup(Clone)/LblText label=\"Not enough crystals. Exchange 1 orange crystal for 30 purple ones?\"", screen);
        Assert.Contains("label=\"Crystals exchanged\"", screen);
        // The retried summon succeeds, and the info line then prices evoking Ma Chao at 40 purple.
        Assert.Contains("TavernSummonSuccessPopup(Clone)/Light/summonSuccess label=\"Summoned!\"", screen);
        Assert.Contains("TabView1/LblInfo label=\"Evoke Ma Chao: 40 purple\"", screen);
        // Hero 11000012 is evoked and hero 11000011 is summoned. No request names hero 11000013.
        Assert.Contains("2,11 {hero_id: 11000012}", received);
        Assert.Contains("2,18 {user_id: 10001}", received);
        Assert.Contains("2,11 {hero_id: 11000011}", received);
        Assert.DoesNotContain("hero_id: 11000013", received);
    }

    /// <summary>
    /// BtnHarvest is pressed twice, BtnGem once and BtnGold once. Each refusal appears as an alert
    /// with no request behind it.
    /// </summary>
    [Fact]
    public void J21_CrystalHall()
    {
        string received;
        string screen = Play(out received, GameRun.AtHome("click BuildTransform/Tavern", "click Tavern/BuildMenuPopup(Clone)/CircleList/menu1",
            "show UIRoot/City/Tavern/TabView0", "click BtnHarvest", "show UIRoot/LabelAlert", "click BtnHarvest", "click BtnGem", "show UIRoot/LabelAlert",
            "click BtnGold", "show UIRoot/City/Tavern/TabView0", "show UIRoot/LabelAlert"));
        // Path prefix of the crystal hall tab.
        const string view = "UIRoot/City/Tavern/TabView0/";
        // The view before any click shows 50 purple crystals, 1 orange in slot 1 and a ready
        // harvest.
        Assert.Contains(view + "LblPurple label=\"Purple crystals: 50\"", screen);
        Assert.Contains(view + "Slots/Slot1 label=\"1 orange\"", screen);
        Assert.Contains(view + "LblState label=\"The harvest is ready\"", screen);
        // The first harvest reports 5 purple and 1 orange collected.
        Assert.Contains("label=\"Collected 5 purple and 1 orange crystals\"", screen);
        // Collected already, and 2000 gems is more than the lord has: the game's messages, no requests.
        Assert.Contains("label=\"Nothing to collect yet\"", screen);
        Assert.Contains("label=\"Not enough gems\"", screen);
        Assert.Contains("label=\"The crystal burns\"", screen);
        // After the harvest and the crystal burn, the view reads 4 orange and slot 2 holds 0
        // purple.
        Assert.Contains(view + "LblOrange label=\"Orange crystals: 4\"", screen);
        Assert.Contains(view + "Slots/Slot2 label=\"0 purple\"", screen);
        // 2,14 is sent with the user id. The second harvest press adds no second 2,17.
        Assert.Contains("2,14 {user_id: 10001}", received);
        Assert.Single(received.Split('\n').Where(l => l.StartsWith("2,17 ")));
        // Only the type 10 burn is sent, and no type 11 request appears.
        Assert.Contains("2,15 {user_id: 10001, type: 10}", received);
        Assert.DoesNotContain("type: 11", received);
    }

    /// <summary>
    /// This test signs in as "veteran" through AtHomeAs instead of the default player.
    /// </summary>
    [Fact]
    public void J22_FanXianSummons()
    {
        string received;
        string screen = Play(out received, GameRun.AtHomeAs("veteran", "click BuildTransform/FanXian", "click FanXian/BuildMenuPopup(Clone)/CircleList/menu0",
            "show UIRoot/City/FanXian/View", "click BtnOne", "show UIRoot/LabelAlert", "show UIRoot/City/FanXian/View/LblNow", "click BtnTen",
            "click ResultScrollView/ListContent/ItemItemRender1", "show UIRoot/FanXianSummonsPopup(Clone)", "click SkillShowPopup(Clone)",
            "click FanXianSummonsPopup(Clone)/Back", "click BtnTen", "show UIRoot/LabelAlert", "click BtnForce", "click BtnForce", "show UIRoot"));
        // Path prefix of the FanXian view.
        const string view = "UIRoot/City/FanXian/View/";
        // The level marker starts on Level1. After the force it sits on Level4, and the final
        // resources read 16500 silver and 1080 gems.
        Assert.Contains(view + "Levels/Level1/Select sprite=select", screen);
        // The info line gives the summon price, the chance for the next immortal and the books on
        // offer.
        Assert.Contains(view + "LblInfo label=\"Summon: 2000 silver, next immortal 60%. Books: Book of Walls, Book of Gales\"", screen);
        Assert.Contains("label=\"Got: Book of Gales x1\"", screen);
        Assert.Contains(view + "LblNow label=\"Sage of the Clouds answers\"", screen);
        // The ten-summon popup reports 10 summons, and one of its items opens the skill popup,
        // which shows the arms limit.
        Assert.Contains("FanXianSummonsPopup(Clone)/resultShow label=\"Summoned 10 times\"", screen);
        Assert.Contains("FanXianSummonsPopup(Clone)/SellScrollView/ListContent/ItemItemRender0/lbNum label=\"6\"", screen);
        Assert.Contains("SkillShowPopup(Clone)/joblimit label=\"Arms Cavalry\"", screen);
        // 16500 silver after ten summons is short of ten more; the immortal forced is there already: messages, no requests.
        Assert.Contains("label=\"Not enough silver: 20000 needed\"", screen);
        Assert.Contains("label=\"The Celestial Master answers already\"", screen);
        Assert.Contains(view + "Levels/Level4/Select sprite=select", screen);
        Assert.Contains(view + "LblRes label=\"Silver: 16500  Gems: 1080\"", screen);
        // The 25 requests are compared as a whole list and in order, so a missing, extra or
        // reordered request fails. The refused second ten-summon and the refused force add nothing
        // to the list.
        Assert.Equal(new[] { "25,1 {}", "25,3 {}", "25,4 {}", "25,1 {}", "25,2 {}" }, received.Split('\n').Where(l => l.StartsWith("25,")));
    }
}
