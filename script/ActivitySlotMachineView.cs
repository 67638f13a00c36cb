/*
 * Slot-machine tab. OnInfo keeps the reply in mValue and binds one spin button per bet in
 * votetype, each labelled with that bet's gold. A spin checks the user's gold against the bet and
 * asks for the spin by bet id. OnDone shows the reels from the result's choose ids and sets the
 * multiplier label. The description button opens a popup with mValue's chooselist.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Slot machine: one Spin per bet of the (26,9) reply (its gem cost), the odds in
    /// SlotMachinePopup; a spin the player can pay sends (26,10){id} and shows the reels and the win.
    /// </summary>
    public class ActivitySlotMachineView : ActivityTabView
    {
        /// <summary>
        /// The last open reply. The description button reads its chooselist, so it depends on
        /// OnInfo having run.
        /// </summary>
        private TigerMachineListValue mValue;
        private UIListContent mReels;

        public ActivitySlotMachineView(global::ActivitySlotMachineView view) : base(view, "OpenSlot", "StartSlot")
        {
        }

        protected override void Init()
        {
            mReels = UnityHelper.Get<UIListContent>(mView.transform, "Reels/ListContent");
            mReels.ItemRenderer = AssetManager.LoadAtModule("item/ActivitySlotMachineItemRender", "Activity");
            UIButton btnDesc = UnityHelper.GetButton(mView.transform, "btnDesc");
            UnityHelper.GetLabel(btnDesc.transform, "Label").text = XmlModel.GetLanguage("activity_slotshuomingtips");
            EventDelegate.Add(btnDesc.onClick, OnDesc);
        }

        protected override void Open()
        {
            mModel.RequestOpenTigerMachine();
        }

        protected override void OnInfo(object data)
        {
            mValue = data as TigerMachineListValue;
            SetInfo(mValue.time_str, mValue.active_desc);
            for (int i = 0; i < mValue.votetype.Length; i++)
            {
                VoteGoldMachineValue bet = mValue.votetype[i];
                // Buttons are found by index (Bets/btnSpin0, btnSpin1 and so on), so the view
                // needs one button per bet in the reply.
                UIButton btnSpin = UnityHelper.GetButton(mView.transform, "Bets/btnSpin" + i);
                UnityHelper.GetLabel(btnSpin.transform, "Label").text = XmlModel.GetLanguage("activity_slot") + " " + bet.gold;
                // bet is declared inside the loop body, so each delegate captures its own bet.
                // Assigning onClick replaces the handler set by an earlier reply instead of adding
                // another one.
                UIEventListener.Get(btnSpin.gameObject).onClick = delegate { OnSpin(bet); };
            }
        }

        private void OnSpin(VoteGoldMachineValue bet)
        {
            AudioManager.PlayButtonSound();
            // bet.gold is text and is parsed for the check. Example: with 50 gold and a bet of
            // "100", the no-gold message shows and no spin is sent.
            if (GlobalModel.GetUser().gold < int.Parse(bet.gold))
            {
                LabelAlert.Show(XmlModel.GetLanguage("activity_nogold"));
                return;
            }
            mModel.RequestTigerAward(bet.id);
        }

        protected override void OnDone(object data)
        {
            TigerChooseValue value = data as TigerChooseValue;
            ListCollection reels = new ListCollection();
            foreach (int id in value.choose)
            {
                // Each chosen id becomes one reel item.
                reels.Add(new MachineChooseListValue { id = id });
            }
            mReels.DataProvider = reels;
            // Example: num 3 shows "x3".
            UnityHelper.GetLabel(mView.transform, "lbResult").text = "x" + value.num;
        }

        private void OnDesc()
        {
            AudioManager.PlayButtonSound();
            SlotMachinePopup.Show(mValue.chooselist);
        }
    }
}
