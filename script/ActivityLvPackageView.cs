/*
 * Level-pack tab built on ActivityListView. The reply's info array gives one row per level, and
 * active_desc3 is used as the description. A row's event claims that level only once the user has
 * reached it. After Received_award_success, the base pops the row's award and reopens the tab.
 */
namespace SLGLibrary
{
    /// <summary>Level packs: one tier per level; a reached level claims (26,22){level}.</summary>
    public class ActivityLvPackageView : ActivityListView
    {
        public ActivityLvPackageView(global::ActivityLvPackageView view) : base(view, "Get_lv_package_view", "Received_award_success")
        {
        }

        protected override void Open()
        {
            mModel.OpenLevelInfoView();
        }

        protected override ListCollection Rows(object data)
        {
            LevelAwardListValue value = data as LevelAwardListValue;
            SetInfo(value.time_str, value.active_desc3);
            ListCollection rows = new ListCollection();
            foreach (LevelAwardValue level in value.info)
            {
                rows.Add(level);
            }
            return rows;
        }

        protected override void Claim(object row)
        {
            LevelAwardValue value = row as LevelAwardValue;
            // Example: a level 12 user who taps the level 15 pack sees the level message filled
            // with 15, and nothing is sent; at level 15 or above the claim is sent.
            if (GlobalModel.GetUser().level < value.level)
            {
                LabelAlert.Show(string.Format(XmlModel.GetLanguage("com_playeropen"), value.level));
                return;
            }
            mModel.GetLevelAward(value.level);
        }

        protected override CommonRewardValue[] Rewards(object row)
        {
            return (row as LevelAwardValue).award;
        }
    }
}
