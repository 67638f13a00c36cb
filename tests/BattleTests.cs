/*
 * Drives the game through scripted player steps from the town and checks both the printed screen
 * and the messages sent, across the expedition campaign, sweeping, the underground palace and team
 * battle reports. Each test builds a GameRun in a using block, sometimes swapping in canned
 * replies through the constructor or Answer, then hands a list of click, wait and show steps to
 * PlayAtHome. The returned screen text holds what each show printed, and Received lists each sent
 * message as a pair of numbers with its fields, one per line, so assertions match substrings of
 * either.
 */
using System.Linq;
using Xunit;

/// <summary>
/// Campaign, sweep, underground palace and the battle screen (J34–J37): Expedition map and popups,
/// Siege, UnderPalace, Battle and TeamBattle, through the player from the town.
/// </summary>
public class BattleTests
{
    /// <summary>
    /// Wins the first stage, then breaks the next stage's city with three background clicks, so the
    /// star, the unlock, both reward popups and the chapter change all land in one screen text.
    /// </summary>
    [Fact]
    public void J34_FightAStageThenBreachTheCity()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // The skill alert lives a second or two, a moment after the win: looked for every half second of the fight's 20 s.
            string[] fight = Enumerable.Repeat(new[] { "wait 0.5", "show UIRoot/SkillAlert(Clone)/label" }, 40).SelectMany(c => c).ToArray();
            // The fight steps sit between the first Btn_fight and the show of UIRoot/Battle, so
            // the alert is polled while the battle plays; build2 is clicked once before that win
            // to record that it is still locked.
            string screen = run.PlayAtHome(new[] { "click Navigations/Expedition", "click build2/Build", "click build1/Build", "show UIRoot/City/Expedition",
                "click ExpeditionPopup/Btn_fight" }.Concat(fight).Concat(new[] { "show UIRoot/Battle", "click btnConfirm", "wait 3",
                "show UIRoot/City/Expedition/BackGround", "click build2/Build", "click ExpeditionPopup/Btn_fight", "show UIRoot/City/Siege",
                "click Siege/BackGround", "click Siege/BackGround", "click Siege/BackGround", "wait 3", "show UIRoot/BattleWinPopup(Clone)", "click btnConfirm",
                "wait 1", "show UIRoot/City/Expedition" }).ToArray());
            Assert.Contains("Expedition/Top/Lbl_chapter label=\"Chapter 2: Hulao Pass\"", screen);
            // The siege stage is still locked before the stage ahead of it is beaten.
            Assert.Contains("not clickable: build2/Build", screen);
            // Nothing has been fought when this popup is first shown, so the stage shows its full
            // day's attempts, 3 of 3.
            Assert.Contains("ExpeditionPopup/Lbl_name label=\"Luoyang Road\"", screen);
            Assert.Contains("ExpeditionPopup/Lbl_times label=\"Attempts left today: 3/3\"", screen);
            Assert.Contains("UIRoot/Battle/Top/Lbl_round label=\"Round 3/3\"", screen);
            // Round 3/3 with an enemy HP of 0 means the battle ran to its last round and ended
            // with the enemy beaten.
            Assert.Contains("UIRoot/Battle/Top/Lbl_enemyHp label=\"0\"", screen);
            Assert.Contains("BattleWinPopup(Clone)/Reward/ItemScrollView/ListContent/ItemItemRender0/lbNum label=\"500\"", screen);
            // Each hero's exp row (Zhang Fei went up a level; the bar shows the new level's share) and the skill alert.
            Assert.Contains("HeroScrollView/ListContent/HeroExpItemRender0/HeroItemRender/Name label=\"Lv.6Zhang Fei\"", screen);
            Assert.Contains("HeroScrollView/ListContent/HeroExpItemRender1/ExpBar value=0.73", screen);
            Assert.Contains("SkillAlert(Clone)/label label=\"Zhang Fei's skill reached level 2!\"", screen);
            // The win gave the stage a star and opened the siege stage after it.
            Assert.Contains("builds/build1/star/star1 sprite=Star11", screen);
            Assert.Contains("builds/build2/Build sprite=city_3", screen);
            Assert.Contains("UIRoot/City/Siege/HP label=\"3/3\"", screen);
            // This 3000 and the check below both read the city's win popup; the check cuts the
            // screen at the last echo of that popup's show and keeps text only up to the next "\n>
            // " step echo, so a slot from an earlier popup cannot match.
            Assert.Contains("ListContent/ItemItemRender0/lbNum label=\"3000\"", screen);
            // The city's first reward only: no empty second slot.
            Assert.DoesNotContain("ItemItemRender1", screen.Substring(screen.LastIndexOf("> show UIRoot/BattleWinPopup(Clone)")).Split("\n> ")[0]);
            // The stage fight sends 77,1 with battle_type battlemap for one npc, while the siege
            // win is reported by 4,4 with win: 1 for the npc after it.
            Assert.Contains("77,1 {battle_type: battlemap, map_id: 24000002, npc_id: 24100006, type_army: 1}", run.Received);
            Assert.Contains("4,4 {map_id: 24000002, npc_id: 24100007, type_army: 1, win: 1}", run.Received);
            // The breached city was the chapter's last stage: the next chapter opens with its talk.
            Assert.Contains("4,1 {map_id: 24000003}", run.Received);
            Assert.Contains("Expedition/Top/Lbl_chapter label=\"Chapter 3: Changban\"", screen);
            Assert.Contains("Expedition/Talk/TalkPanel/Lbl_talk label=\"Cao Cao's riders are close behind.\"", screen);
        }
    }

    [Fact]
    public void J34_TooFewTroopsAsksBeforeFighting()
    {
        // The 1_2.json reply is given with its army_num of 4200 replaced by 0, so the line-up
        // needs more troops than the player holds.
        using (GameRun run = new GameRun(("1_2.json", GameRun.Reply("1_2.json", "\"army_num\": 4200", "\"army_num\": 0"))) { Debug = true })
        {
            string screen = run.PlayAtHome("click Navigations/Expedition", "click build1/Build", "click ExpeditionPopup/Btn_fight", "show UIRoot/ExpeditionArmyLessPopup(Clone)");
            Assert.Contains("ExpeditionArmyLessPopup(Clone)/Text label=\"Your troops are fewer than the line-up needs. Fight anyway?\"", screen);
            // No 77,1 line means the fight request was held back while the question popup waits
            // for an answer.
            Assert.DoesNotContain("77,1 ", run.Received);
        }
    }

    /// <summary>
    /// Sweeping all with no attempts left is refused; buying attempts through the alert that
    /// Btn_fight opens and then sweeping once succeeds.
    /// </summary>
    [Fact]
    public void J35_SweepOnlyWithinAttemptsAfterBuyingMore()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            string screen = run.PlayAtHome("click Navigations/Expedition", "click build0/Build", "click ExpeditionPopup/Btn_sweep", "click Btn_all",
                "show UIRoot/LabelAlert(Clone)", "click ExpeditionSweepPopup(Clone)/Btn_close", "click ExpeditionPopup/Btn_fight", "show UIRoot/Alert(Clone)",
                "click btnYes", "click ExpeditionPopup/Btn_sweep", "click Btn_once", "show UIRoot/ExpeditionSweepPopup(Clone)");
            // This alert comes from Btn_all, before any attempts were bought.
            Assert.Contains("LabelAlert(Clone)/label label=\"Not enough attempts left today\"", screen);
            Assert.Contains("Alert(Clone)/text label=\"Buy more attempts for 10 gems?\"", screen);
            Assert.Contains("ExpeditionSweepItemRenderer0/Normal/Title label=\"Run 1\"", screen);
            Assert.Contains("ExpeditionSweepItemRenderer0/Normal/ListAward/List/ItemItemRender1/Icon sprite=equip_12000002", screen);
            Assert.Contains("ExpeditionSweepItemRenderer1/End label=\"Sweep finished\"", screen);
            // After buying and one sweep run, the popup shows 2 of 3 attempts left.
            Assert.Contains("ExpeditionSweepPopup(Clone)/Lbl_times label=\"Attempts left today: 2/3\"", screen);
            string received = run.Received;
            Assert.Contains("4,3 {map_id: 24000002, npc_id: 24100005}", received);
            // Exactly one 4,7 line must appear: the refused Btn_all sweep sent nothing, and the
            // one below with num: 1 came from Btn_once.
            Assert.Single(received.Split('\n'), l => l.StartsWith("4,7 "));
            Assert.Contains("4,7 {map_id: 24000002, npc_id: 24100005, type_army: 1, num: 1}", received);
        }
    }

    /// <summary>
    /// Clicks npc0, which only shows a Beaten alert, then fights npc1, skips to the end and closes
    /// the palace win popup.
    /// </summary>
    [Fact]
    public void J36_ClearThePalace()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            string screen = run.PlayAtHome("click Navigations/Daily", "click ListContent/DailyItemRender1", "show UIRoot/City/UnderPalace",
                "click UnderPalaceItemRenderer0/hava/enter", "show UIRoot/UnderBattlePopup(Clone)", "click Npcs/npc0", "show UIRoot/LabelAlert(Clone)",
                "click Npcs/npc1", "wait 1", "click Btn_skip", "wait 3", "click btnConfirm", "wait 1", "show UIRoot/UnderBattlePopup(Clone)/UnderPalaceWinPopup(Clone)",
                "click UnderPalaceWinPopup(Clone)/close", "wait 1");
            Assert.Contains("UnderPalaceItemRenderer0/hava/num label=\"Free entries: 1\"", screen);
            Assert.Contains("UnderPalaceItemRenderer1/null/show label=\"Opens at level 30", screen);
            Assert.Contains("UnderBattlePopup(Clone)/Lbl_floor label=\"Tomb of the Yellow Emperor - floor 1\"", screen);
            Assert.Contains("LabelAlert(Clone)/label label=\"Beaten\"", screen);
            Assert.Contains("UnderPalaceWinPopup(Clone)/winShow label=\"You beat Tomb King and cleared the palace!\"", screen);
            Assert.Contains("UnderPalaceWinPopup(Clone)/awardShow label=\"Rewards\"", screen);
            Assert.Contains("UnderPalaceWinPopup(Clone)/award label=\"Gear x 1", screen);
            string received = run.Received;
            Assert.Contains("77,1 {battle_type: palacebattle, mausoleum_id: 16020001, lay_id: 1, npc_id: 16100002}", received);
            // npc0's id never reaches the server, since clicking a beaten npc stops at the alert.
            Assert.DoesNotContain("npc_id: 16100001", received);
            Assert.Contains("19,6 {mausoleum_id: 16020001}", received);
            // The count runs over the whole received text, split into lines.
            Assert.Equal(2, received.Split('\n').Count(l => l.StartsWith("19,1 ")));
        }
    }

    [Fact]
    public void J36_LoseAndRevive()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // The fight request for npc 16100002 is answered with the 77_2.json reply, which turns
            // the palace fight into a loss.
            run.Answer("77_1.npc_id=16100002.json", GameRun.Reply("77_2.json"));
            string screen = run.PlayAtHome("click Navigations/Daily", "click ListContent/DailyItemRender1", "click UnderPalaceItemRenderer0/hava/enter",
                "click Npcs/npc1", "wait 1", "click Btn_skip", "show UIRoot/BattleLosePopup(Clone)", "click btnConfirm", "wait 1",
                "show UIRoot/UnderBattlePopup(Clone)/UnderPalaceLosePopup(Clone)", "click btnRelife", "wait 1");
            Assert.Contains("UnderPalaceLosePopup(Clone)/loseShow label=\"Tomb King was too strong.\"", screen);
            Assert.Contains("UnderPalaceLosePopup(Clone)/btnRelife/Label label=\"Revive\"", screen);
            string received = run.Received;
            Assert.Contains("19,5 {mausoleum_id: 16020001}", received);
            // The last 19,2 must come after the first 19,5, so the palace is requested again after
            // Revive; the received text doubles as the failure message.
            Assert.True(received.LastIndexOf("19,2 ") > received.IndexOf("19,5 "), received);
        }
    }

    [Fact]
    public void J37_TeamBattlePushAndReplayAReport()
    {
        using (GameRun run = new GameRun { Debug = true })
        {
            // The team battle comes as a push (77,3) after the map opens.
            string map = GameRun.Reply("4_1.map_id=24000002.json").TrimEnd();
            map = map.Substring(0, map.LastIndexOf('}'));
            // The 77_4.json reply becomes a push by putting module 77 and action 3 in front of its
            // "type" key.
            string team = GameRun.Reply("77_4.json", "\"type\"", "\"module\": 77, \"action\": 3, \"type\"");
            run.Answer("4_1.map_id=24000002.json", map + ", \"pushes\": [" + team + "]}");
            // Each wait 15 lets a report fight play out before the lose popup is shown, once for
            // the first play and once after btnAgain.
            string screen = run.PlayAtHome("click Navigations/Expedition", "wait 2", "show UIRoot/TeamBattle", "show UIRoot/CloudAlert(Clone)", "show UIRoot/TeamBattleResultPopup(Clone)",
                "click TeamBattleResultPopup(Clone)/btnConfirm", "click TeamBattle/btnReport", "show UIRoot/TeamReportPopup(Clone)",
                "click ListContent/TeamReportItemRender0", "wait 15", "show UIRoot/Battle", "show UIRoot/CloudAlert(Clone)", "show UIRoot/BattleLosePopup(Clone)", "click btnAgain", "wait 15",
                "click btnConfirm", "show UIRoot/Battle");
            Assert.Contains("UIRoot/TeamBattle/Top/lbAkName label=\"Shu\"", screen);
            Assert.Contains("UIRoot/TeamBattle/Top/lbDfFighters label=\"Xiahou Dun", screen);
            Assert.Contains("TeamReportItemRender1/lbDfName label=\"Zhang Liao\"", screen);
            Assert.Contains("UIRoot/Battle/Top/Lbl_enemy label=\"Lu Bu Lv20\"", screen);
            Assert.Contains("UIRoot/Battle/Top/Lbl_ownHp label=\"0\"", screen);
            Assert.Contains("BattleLosePopup(Clone)/Buttons/btnAgain/Label label=\"Replay\"", screen);
            // Both screens took away the clouds they opened behind.
            Assert.DoesNotContain("CloudAlert(Clone)/", screen);
            // btnAgain must not send a second 77,2 for the same battle_key.
            Assert.Single(run.Received.Split('\n'), l => l == "77,2 {battle_key: bk-report-1}");
            // The replay played the fight again from the same data; confirm closed the battle screen.
            Assert.DoesNotContain("UIRoot/Battle/", screen.Substring(screen.LastIndexOf("> show")));
        }
    }
}
