/*
 * Each test scripts a player's taps through GameRun: AtMarket signs in, reaches Home and opens the
 * Market on its weapons tab. AtShop goes on from there to a weapon that costs more gems than the
 * player has and answers yes to the recharge question, which lands in the Shop on the chosen tab.
 * Play runs those commands against player data whose 1_2 reply has text replaced, and hands back
 * both the screen output and the lines the server received. The assertions check what the screen
 * shows and which requests were sent, and that refused actions sent none.
 */
using System.Linq;
using Xunit;

/// <summary>
/// Market and shop jobs (J27–J33): the Market building's window (weapons, exchange, arms dealer) and the
/// Shop, reached from the weapons tab when the player lacks gems ("Recharge now?" opens the shop's
/// recharge tab; its other tabs are one click away).
/// </summary>
public class MarketTests
{
    /// <summary>
    /// Path prefix of the weapons tab, joined with child paths in the assertions so each check
    /// names one widget.
    /// </summary>
    const string Weapons = "UIRoot/City/Market/TabView1/";
    /// <summary>
    /// Path prefix of the Shop window, which only exists after AtShop has gone through the recharge
    /// question.
    /// </summary>
    const string Shop = "UIRoot/City/Shop/";

    /// <summary>Sign in as a new player, reach Home, open the Market from its building menu (weapons tab), then commands.</summary>
    static string[] AtMarket(params string[] commands) => GameRun.AtHome(new[]
    {
        "click BuildTransform/Market", "click Market/BuildMenuPopup(Clone)/CircleList/menu2",
    }.Concat(commands).ToArray());

    /// <summary>From the weapons tab: the Dragon Halberd costs more gems than the player has; "Recharge now?" → the shop, then its tab.</summary>
    static string[] AtShop(int tab, params string[] commands) => AtMarket(new[]
    {
        "click TabView1/ScrollView/List/ShopLimitedTimeItem3", "click TabView1/Info/BtnBuy", "click Alert(Clone)/grid/btnYes",
        "click Shop/Window/ScrollView/ListContent/TabItemRender" + tab,
    }.Concat(commands).ToArray());

    /// <summary>Runs commands on a game whose player data (1_2) has these replacements; gives the output and what the server received.</summary>
    static string Play(out string received, string[] commands, params string[] replace)
    {
        // Callers give replace as old text followed by new text, for example "\"level\": 12," then
        // "\"level\": 5,", so the trailing comma stays part of what is matched.
        using (GameRun run = new GameRun(("1_2.json", GameRun.Reply("1_2.json", replace))) { Debug = true })
        {
            // Play is used here rather than PlayAtHome, because the sign-in and Home steps are
            // already at the front of the command array.
            string screen = run.Play(commands);
            // Received is copied out inside the using block, before the run is disposed.
            received = run.Received;
            return screen;
        }
    }

    [Fact]
    public void J27_BuyWeapons()
    {
        string received;
        // Item 1 is bought first and item 3 second, and a "show" after each captures the result.
        // The second purchase must fail, or the Alert it checks would never appear.
        string screen = Play(out received, AtMarket("show " + Weapons, "click TabView1/ScrollView/List/ShopLimitedTimeItem1",
            "click TabView1/Info/BtnBuy", "show UIRoot", "click TabView1/ScrollView/List/ShopLimitedTimeItem3", "click TabView1/Info/BtnBuy", "show UIRoot/Alert"));
        Assert.Contains(Weapons + "ScrollView/List/ShopLimitedTimeItem0/LblName label=\"[0088ff]Steel Spear[-]\"", screen);
        Assert.Contains(Weapons + "Info/LblCost label=\"Price: 450 gems\"", screen);
        Assert.Contains("UIRoot/LabelAlert(Clone)/label label=\"Bought. The weapon is in your bag.\"", screen);
        Assert.Contains("UserInfoControl/Gem/Label label=\"980\"", screen);
        // 1500 gems > 980: the game's own question, and no request.
        Assert.Contains("UIRoot/Alert(Clone)/text label=\"Not enough gems. Recharge now?\"", screen);
        // Only the first purchase reaches the server. The refused second one leaves no request
        // carrying 12000006.
        Assert.Contains("7,2 {item_id: 12000004, num: 1}", received);
        Assert.DoesNotContain("item_id: 12000006", received);
    }

    [Fact]
    public void J28_TradeGrain()
    {
        string received;
        // Four trades in order: buy 1000, sell 2000, buy 0 and sell 99999999. The last two test
        // the client's own checks, an empty amount and more grain than the 73500 held.
        string screen = Play(out received, AtMarket("click Market/Window/ScrollView/ListContent/TabItemRender2", "show UIRoot/City/Market/TabView2",
            "type TabView2/Input 1000", "click TabView2/BtnBuy", "show UIRoot/LabelAlert", "type TabView2/Input 2000", "click TabView2/BtnSale",
            "show UIRoot/LabelAlert", "type TabView2/Input 0", "click TabView2/BtnBuy", "show UIRoot/LabelAlert", "type TabView2/Input 99999999", "click TabView2/BtnSale", "show UIRoot/LabelAlert"));
        Assert.Contains("TabView2/LblRate label=\"100 grain = 80 gold\"", screen);
        Assert.Contains("TabView2/LblForage label=\"Grain: 73500\"", screen);
        Assert.Contains("label=\"Grain bought\"", screen);
        Assert.Contains("label=\"Grain sold\"", screen);
        Assert.Contains("label=\"Enter an amount of grain\"", screen);
        Assert.Contains("label=\"You don't have that much grain\"", screen);
        Assert.Contains("7,4 {type: 1, num: 1000}", received);
        Assert.Contains("7,4 {type: 2, num: 2000}", received);
        // Exactly two 7,4 lines show that the zero and oversized trades were stopped in the
        // client, with type 1 for buying and type 2 for selling.
        Assert.Equal(2, received.Split('\n').Count(l => l.StartsWith("7,4 ")));
    }

    [Fact]
    public void J29_ExchangeMunitions()
    {
        string received;
        // Item 2 is clicked first while its button is disabled. Only item 0 then raises the
        // confirm, whose yes sends the exchange of all 40 held.
        string screen = Play(out received, AtMarket("click Market/Window/ScrollView/ListContent/TabItemRender3", "show UIRoot/City/Market/TabView3",
            "click TabView3/ScrollView/List/MarketArmsItem2/Button", "click TabView3/ScrollView/List/MarketArmsItem0/Button",
            "show UIRoot/Alert", "click Alert(Clone)/grid/btnYes", "show UIRoot/LabelAlert"));
        Assert.Contains("MarketArmsItem0/ItemItemRender1/lbNum label=\"40\"", screen);
        Assert.Contains("MarketArmsItem0/ItemItemRender2/lbNum label=\"50\"", screen);
        // None held: the button is off and its click does nothing.
        Assert.Contains("MarketArmsItem2/Button [button disabled]", screen);
        Assert.Contains("UIRoot/Alert(Clone)/text label=\"Exchange 40 x Arrows?\"", screen);
        Assert.Contains("label=\"Exchanged\"", screen);
        Assert.Contains("7,6 {item_id: 16000001, num: 40}", received);
        // No request names 16000003, which shows the disabled button's click sent nothing.
        Assert.DoesNotContain("item_id: 16000003", received);
    }

    [Fact]
    public void J29_ArmsDealerNeedsItsLevel()
    {
        string received;
        // With the lord's level lowered from 12 to 5, the Market window lists tab 2 but no tab 3,
        // so no arms-dealer request (7,5) is ever made.
        string screen = Play(out received, AtMarket("show UIRoot/City/Market/Window"), "\"level\": 12,", "\"level\": 5,");
        Assert.Contains("ListContent/TabItemRender2", screen);
        Assert.DoesNotContain("ListContent/TabItemRender3", screen);
        Assert.DoesNotContain("7,5 ", received);
    }

    [Fact]
    public void J30_BuyDiscountGoods()
    {
        string received;
        // Two BtnAdd taps raise the quantity from 1 to 3, so the popup's total is 3 × 240 = 720
        // gems. Item 2 is then opened and its buy refused.
        string screen = Play(out received, AtShop(0, "show " + Shop + "TabView0", "click Shop/TabView0/ScrollView/List/ShopLimitedTimeItem1",
            "click BtnAdd", "click BtnAdd", "show UIRoot/ShopLimitedTimeInfoPopup", "click ShopLimitedTimeInfoPopup(Clone)/BtnBuy",
            "show UIRoot/LabelAlert", "click Shop/TabView0/ScrollView/List/ShopLimitedTimeItem2", "click ShopLimitedTimeInfoPopup(Clone)/BtnBuy", "show UIRoot"));
        Assert.Contains("ShopLimitedTimeItem1/LblLv label=\"300\"", screen);
        Assert.Contains("ShopLimitedTimeItem1/LblHeroEquip label=\"240\"", screen);
        Assert.Contains("ShopLimitedTimeInfoPopup(Clone)/LblCost label=\"Total: 720 gems\"", screen);
        Assert.Contains("label=\"Bought. The goods are in your bag.\"", screen);
        // The War Bow at 1900 gems is more than the player has: the game says so and asks nothing.
        Assert.Contains("label=\"Not enough gems\"", screen);
        // num 3 confirms that the popup's quantity, not the default of 1, is what gets sent.
        Assert.Contains("18,2 {item_id: 15000004, num: 3}", received);
        Assert.DoesNotContain("item_id: 12000004", received);
    }

    [Fact]
    public void J31_BuyInTheMall()
    {
        string received;
        // Opening tab 1 and then the Jade and Runes sub-tabs each fetch a list (18,3 types 1, 2
        // and 3). Six adds take the rune to 7, which is refused, and five subtractions bring it to
        // 2.
        string screen = Play(out received, AtShop(1, "click Shop/TabView1/Tabs/Jade", "click Shop/TabView1/Tabs/Runes",
            "show " + Shop + "TabView1/ScrollView", "click Shop/TabView1/ScrollView/List/ShopEquipmentItem0/ItemItemRender", "show UIRoot/ShopEquipmentInfoPopup",
            "click BtnAdd", "click BtnAdd", "click BtnAdd", "click BtnAdd", "click BtnAdd", "click BtnAdd", "click ShopEquipmentInfoPopup(Clone)/BtnBuy",
            "show UIRoot/LabelAlert", "click BtnSub", "click BtnSub", "click BtnSub", "click BtnSub", "click BtnSub", "click ShopEquipmentInfoPopup(Clone)/BtnBuy", "show UIRoot"));
        Assert.Contains("ShopEquipmentInfoPopup(Clone)/LblName label=\"[00ff00]Rune of Might[-]\"", screen);
        Assert.Contains("label=\"Not enough gems\"", screen);
        Assert.Contains("label=\"Bought. The goods are in your bag.\"", screen);
        Assert.Contains("Shop/TabView1/Tabs/Runes [on]", screen);
        Assert.Contains("ShopEquipmentItem1/ItemItemRender/Icon/runes sprite=1_3", screen);
        Assert.Contains("18,3 {type: 1}", received);
        Assert.Contains("18,3 {type: 2}", received);
        Assert.Contains("18,3 {type: 3}", received);
        // Single fails if the refused buy of 7 had also sent an 18,4.
        Assert.Equal("18,4 {type: 3, item_id: 37010001, num: 2}", received.Split('\n').Single(l => l.StartsWith("18,4 ")));
    }

    [Fact]
    public void J32_BuyResourcesWithGems()
    {
        string received;
        // Gems go from 1280 to 1260 after the bag of gold. The second item's tap is refused by the
        // level check, as the player is at level 12.
        string screen = Play(out received, AtShop(3, "show " + Shop + "TabView3", "click Shop/TabView3/ScrollView/List/ShopResourcesItem0/item1/Btn",
            "click Shop/TabView3/ScrollView/List/ShopResourcesItem1/item1/Btn", "show UIRoot"));
        Assert.Contains("TabView3/LblOwn label=\"Gems 1280  Gold 58200  Grain 73500\"", screen);
        Assert.Contains("ShopResourcesItem0/item1/Btn/LblItemInfo label=\"Bag of gold\"", screen);
        Assert.Contains("TabView3/LblOwn label=\"Gems 1260  Gold 58200  Grain 73500\"", screen);
        // The chest opens at lord level 20; the player is 12.
        Assert.Contains("label=\"Opens at lord level 20\"", screen);
        Assert.Contains("18,6 {id: 1, num: 1}", received);
        // No 18,6 carries id 3, so the level-locked chest sent no request.
        Assert.DoesNotContain("18,6 {id: 3", received);
    }

    [Fact]
    public void J33_RechargeIsNotPaidByTheStandIn()
    {
        string received;
        // mcard is raised from 0 to 4 in the player data, so the month card counts as running.
        // Buying gems goes to PlatformManager.Pay, which reports it as unpaid.
        string screen = Play(out received, AtShop(2, "show " + Shop + "TabView2", "click Shop/TabView2/ScrollView/List/ShopGemItem0/item2/Btn",
            "show UIRoot", "click Shop/TabView2/ScrollView/List/ShopGemItem1/item2/Btn", "show UIRoot"), "\"mcard\": 0", "\"mcard\": 4");
        Assert.Contains("ShopGemItem0/item2/Btn/Lbl label=\"$4.99\"", screen);
        Assert.Contains("ShopGemItem1/item2/Btn/GameObject sprite=mcard_on", screen);
        Assert.Contains("log: PlatformManager.Pay gem_320 unpaid", screen);
        Assert.Contains("label=\"Payment not completed; nothing was charged\"", screen);
        // The last show comes after both taps, and gems still at 1280 prove the unpaid purchase
        // added nothing.
        Assert.Contains("UserInfoControl/Gem/Label label=\"1280\"", screen.Substring(screen.LastIndexOf("> show")));
        // The month card still runs: not sold again.
        Assert.Contains("label=\"Your month card is still running\"", screen);
        Assert.DoesNotContain("Pay mcard_30", screen);
    }
}
