/*
 * Drives the game through scripted taps from the home screen and checks the arena, mine, world-map
 * and city-region screens against a text dump and against the requests sent. Each test opens a
 * GameRun, hands PlayAtHome a list of click, show, wait and type commands, and gets back one
 * string holding every shown subtree. Because of this, one element can appear several times in
 * different states. Request checks read run.Received, whose lines begin with a numeric command
 * pair. Some tests seed canned replies by file name to steer the game into failure paths.
 */
using System;
using System.Linq;
using Xunit;

/// <summary>
/// Arena, mines, world map and city regions (J42–J45): Arena (Daily), Mine (navigation), World (city toggle)
/// and Place (a world city's menu), through the player from the town.
/// </summary>
public class WorldTests
{
    /// <summary>
    /// Path prefix of the arena view in the dump; the asserts append child paths to it.
    /// </summary>
    const string Arena = "UIRoot/City/Arena/View/";
    /// <summary>
    /// Popup paths carry the (Clone) suffix exactly as they appear in the dump, so prefixes must
    /// include it.
    /// </summary>
    const string Rewards = "UIRoot/ArenaRewardPopup(Clone)/ScrollView/ListContent/";

    [Fact]
    public void J42_ArenaDuelRankingRewardsAndMoreChallenges()
    {
        // The using block disposes the run when the test ends, even if an assert fails.
        using (GameRun run = new GameRun { Debug = true })
        {
            // The script refreshes opponents, fights the first one, opens rankings and a player
            // card, claims rewards, then buys more challenges. The wait before the battle shows
            // lets the fight finish, so the top bar and the win popup are dumped in their end
            // state.
            string screen = run.PlayAtHome("click Navigations/Daily", "click DailyItemRender0", "show UIRoot/City/Arena",
                "click BtnRefresh", "show " + Arena + "ScrollView/ListContent/ArenaItemRender0/LblName",
                "click ArenaItemRender0/Info/Btn", "wait 20", "show UIRoot/Battle/Top", "show UIRoot/BattleWinPopup(Clone)/ExpBar", "click btnConfirm", "wait 1",
                "click BtnRanking", "click ArenaRankingItemRender1/Btn", "show UIRoot/ArenaPlayerInfoPopup(Clone)",
                "click ArenaPlayerInfoPopup(Clone)/BtnClose", "click ArenaRankingPopup(Clone)/BtnClose",
                "click BtnReward", "click ArenaRewardItemRender0/Btn", "click ArenaRewardItemRender1/Btn", "show " + Rewards,
                "click ArenaRewardPopup(Clone)/BtnClose", "click BtnBuy", "click btnYes", "show " + Arena + "LblCount");
            // Read from the first arena show, taken before BtnRefresh.
            Assert.Contains(Arena + "LblRanking label=\"My rank: 15\"", screen);
            // Xiahou Dun comes from the show after BtnRefresh and Sima Yi from the refetch after
            // the fight. Both sit at the same path, so each one proves a different state of the
            // list.
            Assert.Contains(Arena + "ScrollView/ListContent/ArenaItemRender0/LblName label=\"Xiahou Dun\"", screen);
            // The fourth opponent's rank is drawn as a number sprite rather than a label.
            Assert.Contains(Arena + "ScrollView/ListContent/ArenaItemRender3/Type/SprNum sprite=num15", screen);
            Assert.Contains(Arena + "ScrollView/ListContent/ArenaItemRender0/LblName label=\"Sima Yi\"", screen);
            // Enemy HP of 0 on the battle top bar shows the fight was won before the win popup
            // opened.
            Assert.Contains("UIRoot/Battle/Top/Lbl_enemyHp label=\"0\"", screen);
            // The win popup's bar ran from the lord's level before the fight to the one pushed after it.
            Assert.Contains("ExpBar/Level/Label label=\"13\"", screen);
            Assert.Contains("UIRoot/ArenaPlayerInfoPopup(Clone)/LblName label=\"Guan Yu\"", screen);
            Assert.Contains("UIRoot/ArenaPlayerInfoPopup(Clone)/LblFormationInfo label=\"Square Formation\"", screen);
            // A claimed reward and one not reached yet can't be claimed; the claimed one shows so.
            Assert.Contains("not clickable: ArenaRewardItemRender0/Btn", screen);
            Assert.Contains(Rewards + "ArenaRewardItemRender1/Btn/Lbl label=\"Claimed\"", screen);
            Assert.Contains(Rewards + "ArenaRewardItemRender2/Btn [button disabled]", screen);
            Assert.Contains(Arena + "LblCount label=\"Challenges left: 10\"", screen);
            // Each expected request with its exact arguments. The fight carries the chosen
            // opponent's order_num and id.
            foreach (string request in new[] { "24,1 {user_id: 10001}", "24,2 ", "24,4 {user_id: 10001, order_num: 9, opponentid: 20014}",
                "77,2 {battle_key: bk-arena-1}", "24,3 ", "24,5 ", "24,6 {user_id: 10001, id: 2}", "24,7 " })
            {
                // Putting a newline before both the needle and the log makes Contains match only
                // at a line start. A short entry such as "24,2 " then can't match inside another
                // request.
                Assert.Contains("\n" + request, "\n" + run.Received);
            }
            // Only one claim goes out, so tapping the reward that can't be claimed sends nothing.
            Assert.Single(run.Received.Split('\n'), l => l.StartsWith("24,6 "));
            // The arena is fetched again once the fight is over.
            Assert.True(run.RequestIndex("24,1 ") < run.RequestIndex("24,4 ") && run.Received.Split('\n').Count(l => l.StartsWith("24,1 ")) == 2, run.Received);
        }
    }

    [Fact]
    public void J42_TooFewGemsAndAChangedRankAreToldByTheGame()
    {
        // Lowers the gold in the player's reply from 1280 to 5, so buying challenges ends in the
        // not-enough-gems alert.
        string user = GameRun.Reply("1_2.json", "\"gold\": 1280", "\"gold\": 5");
        // The fight reply is replaced by a failed action result with message key 24_8. The test
        // expects this to show the rank-changed alert and a fresh opponent list.
        using (GameRun run = new GameRun(("1_2.json", user), ("24_4.json",
            "{\"type\": \"ResultAthleticsFightValue\", \"data\": {\"actionResult\": {\"status\": 1, \"result\": 0, \"msg\": \"24_8\"}}}")) { Debug = true })
        {
            // Buys first, then fights the second opponent, so both failure paths land in one dump.
            string screen = run.PlayAtHome("click Navigations/Daily", "click DailyItemRender0", "click BtnBuy",
                "click ArenaItemRender1/Info/Btn", "show UIRoot/LabelAlert", "show " + Arena + "ScrollView/ListContent/ArenaItemRender0/LblName");
            Assert.Contains("label=\"Not enough gems.\"", screen);
            Assert.Contains("label=\"That rank has changed; here are new opponents\"", screen);
            Assert.Contains(Arena + "ScrollView/ListContent/ArenaItemRender0/LblName label=\"Sima Yi\"", screen);
            // No purchase request follows the refused buy, and no battle request follows the
            // failed fight.
            Assert.DoesNotContain("\n24,7 ", "\n" + run.Received);
            Assert.DoesNotContain("\n77,2 ", "\n" + run.Received);
            // The failed fight with the second opponent comes before the opponent refresh that
            // fills the new list.
            Assert.True(run.RequestIndex("24,4 {user_id: 10001, order_num: 13, opponentid: 20012}") < run.RequestIndex("24,2 "), run.Received);
        }
    }

    /// <summary>
    /// Mine screen root. MineDesc is the popup opened by tapping a mine.
    /// </summary>
    const string Mine = "UIRoot/City/Mine/";
    const string MineDesc = "UIRoot/MineDescPopup(Clone)/";

    [Fact]
    public void J43_MinesPagedAttackedProtectedAndGivenUp()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // The script taps a locked mine, pages back, attacks and beats a rival's mine, then
            // protects and gives up the player's own mine. Finally it pages forward to the second
            // area.
            string screen = run.PlayAtHome("click Navigations/Mine", "show " + Mine, "click BuildTransform/Mine4", "show UIRoot/LabelAlert",
                "click Change/Back", "click BuildTransform/Mine2", "show " + MineDesc, "click btnLeft", "click btnYes", "wait 20",
                "show UIRoot/Battle/Top", "show UIRoot/BattleWinPopup(Clone)/ExpBar", "click btnConfirm", "wait 1",
                "click BuildTransform/Mine1", "show " + MineDesc + "Buttons", "click btnLeft", "click btnYes",
                "click BuildTransform/Mine1", "click btnRight", "click Change/Next", "show " + Mine);
            Assert.Contains(Mine + "BuildScalePanel/BuildTransform/Mine1/Select sprite=own_mark", screen);
            Assert.Contains(Mine + "BuildScalePanel/BuildTransform/Mine2/Info/lbName label=\"[ffff00]Wei[-]\nCao Ren\"", screen);
            // The area pager shows the city name and the area index out of five.
            Assert.Contains(Mine + "Change/Info label=\"Xuchang\n1/5\"", screen);
            // Mine4 is locked by lord level, so tapping it only raises this alert.
            Assert.Contains("UIRoot/LabelAlert(Clone)/label label=\"Opens at lord level 20\"", screen);
            Assert.Contains(MineDesc + "Descs/Output/lbValue label=\"#forage#  3600/h\"", screen);
            Assert.Contains(MineDesc + "Descs/User/lbValue label=\"Cao Ren\"", screen);
            Assert.Contains(MineDesc + "Buttons/btnLeft/Label label=\"Attack\"", screen);
            Assert.Contains("UIRoot/Battle/Top/Lbl_enemy label=\"Mine Guards Lv5\"", screen);
            Assert.Contains("ExpBar/Level/Label label=\"13\"", screen);
            // Protect and Give up take the place of Attack when the popup is opened on the
            // player's own mine.
            Assert.Contains(MineDesc + "Buttons/btnLeft/Label label=\"Protect\"", screen);
            Assert.Contains(MineDesc + "Buttons/btnRight/Label label=\"Give up\"", screen);
            // These come from the last show, after Change/Next, so they describe the second area's
            // first mine.
            Assert.Contains(Mine + "BuildScalePanel/BuildTransform/Mine1/Info/lbName label=\"Zhang He\"", screen);
            Assert.Contains(Mine + "BuildScalePanel/BuildTransform/Mine1/Flag sprite=flag_protect", screen);
            Assert.Contains(Mine + "Change/Info label=\"Xuchang\n2/5\"", screen);
            // The attack names battle type, place, area and position. Protection and giving up
            // address the player's mine at pos 1, and paging forward asks for area 2.
            foreach (string request in new[] { "77,1 {battle_type: farmlangbattle, place_id: 13000002, area_id: 1, pos: 2}",
                "10,4 {place_id: 13000002, area_id: 1, pos: 1, type: 1}", "10,3 {place_id: 13000002, area_id: 1, pos: 1}", "10,1 {place_id: 13000002, area_id: 2}" })
            {
                Assert.Contains("\n" + request, "\n" + run.Received);
            }
            // Back on the first area and the locked mine ask nothing; the fight, protection and giving up each refetch the area.
            Assert.Equal(4, run.Received.Split('\n').Count(l => l.StartsWith("10,1 {place_id: 13000002, area_id: 1}")));
        }
    }

    /// <summary>
    /// Prefix for city nodes on the world map.
    /// </summary>
    const string World = "UIRoot/City/World/BuildScalePanel/BuildTransform/";

    [Fact]
    public void J44_WorldMapCityCardAndMigration()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // Opens the world map and views Xuchang's card. It then tries to move to the city
            // already held and moves to Ye. Back home, it tries again while the move is on
            // cooldown.
            string screen = run.PlayAtHome("click CityToggle/World", "show " + World, "click BuildTransform/Xuchang",
                "click Xuchang/BuildMenuPopup(Clone)/CircleList/menu2", "show UIRoot/WorldDescPopup(Clone)", "click UIRoot/WorldDescPopup(Clone)",
                "click BuildTransform/Xuchang", "click Xuchang/BuildMenuPopup(Clone)/CircleList/menu1", "show UIRoot/LabelAlert",
                "click BuildTransform/Ye", "click Ye/BuildMenuPopup(Clone)/CircleList/menu1", "show UIRoot/Alert(Clone)/text", "click btnYes",
                "show UIRoot/City/Home/BuildScalePanel/BuildTransform/Town/Info", "show UIRoot/City/AnchorBottomLeft/CityToggle",
                "click CityToggle/World", "click BuildTransform/Xuchang", "click Xuchang/BuildMenuPopup(Clone)/CircleList/menu1", "show UIRoot");
            // The held city's label carries an extra line above the city name; Ye's label has only
            // its name.
            Assert.Contains(World + "Xuchang/Info/lbName label=\"Shu Han\nXuchang\"", screen);
            Assert.Contains(World + "Xuchang/Select sprite=own_mark", screen);
            Assert.Contains(World + "Ye/Info/lbName label=\"Ye\"", screen);
            // Luoyang is never on the map and Chengdu opens at level 30.
            Assert.DoesNotContain(World + "Luoyang", screen);
            Assert.DoesNotContain(World + "Chengdu", screen);
            // The city card pairs the place type with its troop loss, and the buff with its
            // effect.
            Assert.Contains("UIRoot/WorldDescPopup(Clone)/lbPlace label=\"Village\nTroop loss: 10%\"", screen);
            Assert.Contains("UIRoot/WorldDescPopup(Clone)/lbBuff label=\"Rich Harvest\nGrain output +10%\"", screen);
            Assert.Contains("label=\"Your city is already here\"", screen);
            Assert.Contains("UIRoot/Alert(Clone)/text label=\"Move your city to Ye?\"", screen);
            // Confirming the move lands back on the home screen with the world toggle still a
            // button.
            Assert.Contains("UIRoot/City/Home/BuildScalePanel/BuildTransform/Town/Info/lbName label=\"Town Hall\"", screen);
            Assert.Contains("UIRoot/City/AnchorBottomLeft/CityToggle/World [button]", screen);
            // The match stops before the countdown's seconds.
            Assert.Contains("label=\"You can move again in 23:59:", screen);
            // Exactly one move request goes out, for Ye. The refused and cooled-down attempts send
            // nothing.
            Assert.Single(run.Received.Split('\n'), l => l.StartsWith("9,5 "));
            Assert.Contains("\n9,5 {place_id: 13000003}", "\n" + run.Received);
        }
    }

    const string Place = "UIRoot/City/Place/";
    /// <summary>
    /// Estates extends Place to the region's estate nodes.
    /// </summary>
    const string Estates = Place + "BuildScalePanel/BuildTransform/";

    [Fact]
    public void J45_CityRegionsAttackProtectionMessageAndPages()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // Enters Xuchang's regions and taps a locked estate. It tries to attack a resting
            // lord, reads two lord cards, then attacks and beats Cao Ren. It buys 8 hours of
            // protection and sends a message, first empty, then filled. Last, it pages through
            // regions with the page picker and then Next.
            string screen = run.PlayAtHome("click CityToggle/World", "click BuildTransform/Xuchang", "click Xuchang/BuildMenuPopup(Clone)/CircleList/menu0",
                "show " + Place, "click BuildTransform/Estate4", "click BuildTransform/Estate3", "click Estate3/BuildMenuPopup(Clone)/CircleList/menu1",
                "show UIRoot/LabelAlert",
                "click BuildTransform/Estate2", "click Estate2/BuildMenuPopup(Clone)/CircleList/menu0", "show UIRoot/PlaceDescPopup(Clone)",
                "click UIRoot/PlaceDescPopup(Clone)", "click BuildTransform/Estate3", "click Estate3/BuildMenuPopup(Clone)/CircleList/menu0",
                "show UIRoot/PlaceDescPopup(Clone)/lbOfficial", "click UIRoot/PlaceDescPopup(Clone)",
                "click BuildTransform/Estate2", "click Estate2/BuildMenuPopup(Clone)/CircleList/menu1",
                "wait 20", "show UIRoot/Battle/Top", "click btnConfirm", "wait 1",
                "click BuildTransform/Estate1", "click Estate1/BuildMenuPopup(Clone)/CircleList/menu1", "type TimeMenu 8 hours",
                "show UIRoot/PlaceProtectPopup(Clone)", "click btnConfirm",
                "click BuildTransform/Estate1", "click Estate1/BuildMenuPopup(Clone)/CircleList/menu2", "click btnSend",
                "type PlaceMessagePopup(Clone)/Input Guests welcome", "click btnSend", "show UIRoot/LabelAlert",
                "click Change/Sprite", "click PlacePageItemRenderer1", "click Btn_OK", "click Change/Next", "show " + Place + "Change/Info");
            Assert.Contains(Estates + "Estate1/Select sprite=own_mark", screen);
            Assert.Contains(Estates + "Estate2/Info/lbName label=\"[ffff00]Wei[-]\n[ffaa00]Cao Ren[-]\"", screen);
            // Region pager shows region 1 of 3.
            Assert.Contains(Place + "Change/Info label=\"Xuchang\n1/3\"", screen);
            Assert.Contains("label=\"Opens at lord level 15\"", screen);
            // Only the hour field of the resting lord's cooldown is matched.
            Assert.Contains("label=\"This lord is resting; try again in 00:", screen);
            Assert.Contains("UIRoot/PlaceDescPopup(Clone)/lbTitle/lbValue label=\"[ffaa00]Raider[-]\"", screen);
            // Offices go by prestige: Cao Ren (2500) is a governor, Ma Chao (100) a clerk.
            Assert.Contains("UIRoot/PlaceDescPopup(Clone)/lbOfficial/lbValue label=\"Governor\"", screen);
            Assert.Contains("UIRoot/PlaceDescPopup(Clone)/lbOfficial/lbValue label=\"Clerk\"", screen);
            Assert.Contains("UIRoot/PlaceDescPopup(Clone)/Bottom/Label label=\"Message: Come if you dare\"", screen);
            Assert.Contains("UIRoot/Battle/Top/Lbl_enemy label=\"Cao Ren Lv5\"", screen);
            // The 8-hour choice is priced at 60 gems on the protect popup.
            Assert.Contains("UIRoot/PlaceProtectPopup(Clone)/lbGold label=\"Costs 60 gems\"", screen);
            Assert.Contains("label=\"Please enter a message\"", screen);
            Assert.Contains("label=\"Your message is up\"", screen);
            // The page picker moves to region 2, and Next moves on to 3, the last.
            Assert.Contains(Place + "Change/Info label=\"Xuchang\n3/3\"", screen);
            // Region fetches for all three regions, plus the attack with the defender's id and
            // area, and the message with the typed text.
            foreach (string request in new[] { "9,1 {place_id: 13000002, region_id: 1}", "77,1 {battle_type: placebattle, defence_id: 20002, area_id: 1}",
                "9,3 {type: 2}", "9,2 {content: Guests welcome}", "9,1 {place_id: 13000002, region_id: 2}", "9,1 {place_id: 13000002, region_id: 3}" })
            {
                Assert.Contains("\n" + request, "\n" + run.Received);
            }
            // One attack and one message request. Attacking the resting lord and sending the empty
            // message send nothing.
            Assert.Single(run.Received.Split('\n'), l => l.StartsWith("77,1 "));
            Assert.Single(run.Received.Split('\n'), l => l.StartsWith("9,2 "));
        }
    }
}
