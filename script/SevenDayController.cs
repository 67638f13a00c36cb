/*
 * Drives the seven-day event screen through its view. Start resets the shared selection (the
 * static INDEX and PAGE of UISevenDayItemRender) to the view's DEFAULT and opens the view.
 * SetDayList and SetPageList rebuild the day and page buttons from that selection plus a day →
 * page → flag map of red points. UpdateDayList moves the selection when a day is clicked, and
 * JudgeIfJump checks a task's open condition before switching windows. OnDestroy removes the
 * view's model observer.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Seven-day event: the day buttons (days not yet reached are locked), the selected day's page
    /// buttons titled from XmlSevenTasks, red points from the server; a task's Go jumps to its screen.
    /// </summary>
    public class SevenDayController
    {
        /// <summary>
        /// Days run from 1 to DAYS and pages from 1 to PAGES, matching the 1-based loops below and
        /// the 1-based keys of redData.
        /// </summary>
        private const int DAYS = 7;
        private const int PAGES = 3;
        private global::SevenDayController mView;

        public SevenDayController(global::SevenDayController view)
        {
            mView = view;
        }

        public void Start()
        {
            UISevenDayItemRender.INDEX = global::SevenDayController.DEFAULT;
            UISevenDayItemRender.PAGE = global::SevenDayController.DEFAULT;
            mView.OpenSevenDayView();
        }

        public void OnDestroy()
        {
            mView.RemoveModelObserver();
        }

        /// <summary>
        /// Makes one button per day from 1 to 7. A day is enabled once data.days reaches it:
        /// data.days 3 enables days 1–3 and locks 4–7. A day gets a red point when any of its pages
        /// in redData is flagged true; a null redData or a missing day means no point.
        /// </summary>
        public void SetDayList(SevenDayListValue data, Dictionary<int, Dictionary<int, bool>> redData)
        {
            ListCollection days = new ListCollection();
            for (int day = 1; day <= DAYS; day++)
            {
                DayBtnValue value = new DayBtnValue(day);
                value.isEnable = day <= data.days;
                value.isSelect = day == UISevenDayItemRender.INDEX;
                value.isRedPoint = redData != null && redData.ContainsKey(day) && redData[day].ContainsValue(true);
                days.Add(value);
            }
            mView.mDayList.DataProvider = days;
        }

        public void SetPageList(Dictionary<int, Dictionary<int, bool>> redData)
        {
            ListCollection pages = new ListCollection();
            // Only the selected day's page flags matter. When redData is null or lacks that day,
            // dayRed stays null and no page shows a red point.
            Dictionary<int, bool> dayRed = redData != null && redData.ContainsKey(UISevenDayItemRender.INDEX) ? redData[UISevenDayItemRender.INDEX] : null;
            for (int page = 1; page <= PAGES; page++)
            {
                // Page buttons carry DayBtnValue.NIL as their day index, which is how
                // UpdateDayList tells them apart from day buttons.
                DayBtnValue value = new DayBtnValue(DayBtnValue.NIL, page);
                value.isSelect = page == UISevenDayItemRender.PAGE;
                value.isRedPoint = dayRed != null && dayRed.ContainsKey(page) && dayRed[page];
                pages.Add(value);
            }
            mView.mPageList.DataProvider = pages;
        }

        /// <summary>
        /// A day button deselects the old day and opens the new day on its first page.
        /// </summary>
        public void UpdateDayList(DayBtnValue dayValue)
        {
            // Page buttons also reach this method, with index NIL; returning leaves the day
            // selection untouched.
            if (dayValue.index == DayBtnValue.NIL)
            {
                return;
            }
            // Only the previously selected day is cleared and pushed with UpdateItem. The new day
            // is marked only when SetDayList next runs, because that method reads INDEX.
            foreach (DayBtnValue value in mView.mDayList.DataProvider)
            {
                if (value.index == UISevenDayItemRender.INDEX)
                {
                    value.isSelect = false;
                    mView.mDayList.DataProvider.UpdateItem(value);
                }
            }
            // This must come after the loop, which needs INDEX to still name the old day.
            UISevenDayItemRender.INDEX = dayValue.index;
            UISevenDayItemRender.PAGE = global::SevenDayController.DEFAULT;
        }

        /// <summary>
        /// open_point "1_N" needs lord level N, "2_N" town hall level N; else the game's message.
        /// </summary>
        public void JudgeIfJump(XmlMissionInterface value)
        {
            string[] openLevel = value.open_point.Split('_');
            if (openLevel[0] == "1" && GlobalModel.GetUser().level >= int.Parse(openLevel[1])
                || openLevel[0] == "2" && mView.mCityModel.townLevel >= int.Parse(openLevel[1]))
            {
                // On success the close sound plays, the current module is hidden, and then the
                // window named by the task opens at the task's page.
                AudioManager.PlayCloseSound();
                ModuleManager.Hide();
                Window.Show(value.modules_name, value.page);
            }
            else
            {
                // com_playeropen is formatted with the required level and shown after the task
                // name. For example, "2_5" when the town level is below 5 shows the message with
                // 5; any prefix other than "1" or "2" lands here as well.
                LabelAlert.Show(value.name + " " + string.Format(XmlModel.GetLanguage("com_playeropen"), openLevel[1]));
            }
        }
    }
}
