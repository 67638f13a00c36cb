/*
 * Lets the player type or randomly generate a new nickname and submit it through CityModel. Start
 * finds the child widgets, wires the three buttons, sets localized texts and subscribes
 * OnChangeSucceed to the model's "ChangeName" notification; OnDestroy removes that subscription
 * again. Show builds the popup from its prefab, hands it to PopupManager, stores hasCancel and
 * calls InvalidNow. The CommitData override hides the cancel path and pre-fills a random name when
 * cancelling is not allowed. A successful change sets the user's step_point and destroys the
 * popup.
 */
using System;
using UnityEngine;

public class ChangeNamePopup : UIAutoCommitBehaviour
{
    /// <summary>
    /// Kept as a field so OnDestroy can remove the same observer that Start added; it stays null if
    /// the object is destroyed before Start runs.
    /// </summary>
    private CityModel mModel;
    private UIInput mInput;
    private UIButton mBtnRandom;
    private UIButton mBtnCancel;
    private UIButton mBtnConfirm;
    private GameObject mTips;
    /// <summary>
    /// Written by Show before InvalidNow. A popup not opened through Show keeps the field default
    /// of false, so CommitData would hide the cancel button.
    /// </summary>
    private bool hasCancel;
    private UILabel mLblTitle;

    /// <summary>
    /// Holds 26 entries; OnClickRandom takes one of them as the first part of a generated name.
    /// </summary>
    public static string[] NO1 = { "A.", "B.", "C.", "D.", "E.", "F.", "G.", "H.", "I.", "J.", "K.", "L.", "M.", "N.", "O.", "P.", "Q.", "R.", "S.", "T.", "U.", "V.", "W.", "X.", "Y.", "Z." };
    /// <summary>
    /// Holds 17 entries; OnClickRandom takes one of them as the middle part of a generated name.
    /// </summary>
    public static string[] NO2 = { "Pride.", "Happy.", "Manic.", "Crazy.", "Evil.", "Sad.", "Noble.", "Lucky.", "Magic.", "Fear.", "Clean.", "Rude.", "Tall.", "Anger.", "Smile.", "Proud.", "Meet." };
    /// <summary>
    /// Last part of a generated name. For example, indices 0, 1 and 0 into the three arrays give
    /// "A.Happy.Aasia".
    /// </summary>
    public static string[] NO3 = { "Aasia", "Aba", "Abbra", "Abby", "Abeni", "Abey", "Abha", "Abia", "Abiba", "Abina", "Abira", "Abra", "Achal", "Achen", "Achit", "Ada", "Adah", "Adara", "Addie", "Adena", "Adie", "Adina", "Adine", "Aditi", "Adiva", "Adona", "Adora", "Aeryn", "Afina", "Afra", "Afton", "Agnes", "Ahava", "Aida", "Aijah", "Aila", "Ailsa", "Aimee", "Ain", "Aina", "Aine", "Aissa", "Aja", "Ajay", "Akela", "Akili", "Akiva", "Akuti", "Alake", "Alala", "Alana", "Alda", "Aldea", "Alena", "Aleta", "Alice", "Alida", "Alike", "Alima", "Alina", "Alisa", "Alita", "Aliz", "Aliza", "Alka", "Alma", "Alona", "Alpa", "Alula", "Alva", "Alysa", "Amaia", "Amana", "Amara", "Amata", "Ambar", "Amber", "Amdis", "Amena", "Ames", "Amina", "Amity", "Amoke", "Amy", "Ana", "Anais", "Anan", "Anani", "Anar", "Anaya", "Aneya", "Anika", "Anisa", "Anita", "Anja", "Anke", "Ann", "Anne", "Antje", "Anu", "Apara", "Aponi", "April", "Ara", "Arana", "Arda", "Ardis", "Aria", "Ariel", "Aroha", "Arti", "Aruna", "Asa", "Asha", "Asia", "Asisa", "Aspen", "Astra", "Atara", "Atifa", "Aundy", "Aure", "Ava", "Avani", "Avasa", "Avena", "Avis", "Aviva", "Ayala", "Ayita", "Ayla", "Ayme", "Ayse", "Ayseg", "Aziza", "Azura", "Baako", "Bacia", "Baji", "Baka", "Bambi", "Banan", "Bara", "Basha", "Bayo", "Beata", "Becky", "Bel", "Bela", "Belle", "Berit", "Berta", "Bess", "Beta", "Beth", "Bian", "Bijal", "Bina", "Binty", "Blinn", "Bliss", "Bluma", "Bly", "Bona", "Bree", "Brie", "Brier", "Brina", "Brit", "Bryn", "Buffy", "Bunny", "Cai", "Cala", "Caley", "Capri", "Cara", "Carew", "Carha", "Cari", "Carla", "Carna", "Caron", "Casta", "Cecia", "Charu", "Chay", "Chaya", "Chipo", "Chloe", "Ciar", "Circe", "Cirea", "Clay", "Clio", "Cora", "Coral", "Daba", "Dacey", "Dacia", "Dacio", "Dae", "Dagna", "Dagny", "Daisy", "Dakin", "Dalia", "Dame", "Dana", "Dara", "Daray", "Darby", "Darcy", "Darra", "Dasha", "Davan", "Dawn", "Daya", "Dayla", "Deena", "Deion", "Deja", "Delia", "Della", "Dembe", "Demi", "Dena", "Dep", "Desta", "Deva", "Devi", "Devon", "Diana", "Diane", "Dilek", "Dilys", "Dinah", "Dione", "Disa", "Dita", "Divya", "Doe", "Donna", "Dora", "Dori", "Doria", "Doris", "Dory", "Drina", "Druti", "Dyani", "Dyna", "Dysis", "Ebba", "Ebere", "Ebony", "Echo", "Eda", "Edana", "Edda", "Edith", "Edlyn", "Edna", "Edria", "Edsel", "Effie", "Efia", "Eilis", "Ekta", "Elena", "Eleni", "Elga", "Elina", "Elisa", "Elise", "Elita", "Eliza", "Ella", "Elle", "Ellen", "Elma", "Else", "Elsie", "Elvan", "Ema", "Ember", "Emily", "Emlyn", "Emma", "Ena", "Enid", "Enola", "Enya", "Enye", "Erika", "Erin", "Esme", "Esta", "Estra", "Etain", "Eva", "Eve", "Eyota", "Faiga", "Faina", "Faith", "Fala", "Fatin", "Fawn", "Fawne", "Faye", "Fayme", "Femi", "Fern", "Fiona", "Fleta", "Fleur", "Flora", "Flos", "Floy", "Fola", "Freda", "Freya", "Fruma", "Gaea", "Gail", "Gala", "Gale", "Gali", "Galya", "Gana", "Garda", "Gargi", "Gauri", "Gaye", "Gemma", "Gerda", "Geva", "Gilda", "Gilen", "Gita", "Githa", "Gizem", "Gleda", "Grace", "Grear", "Guddu", "Gwen", "Gypsy", "Gytha", "Haifa", "Haimi", "Haja", "Haley", "Hali", "Hanan", "Hanne", "Harva", "Hasna", "Hava", "Hazel", "Heba", "Hedda", "Hedia", "Hedva", "Heidi", "Helen", "Helga", "Heli", "Helki", "Hem", "Hema", "Henka", "Hera", "Hetal", "Hetty", "Hilda", "Hina", "Hinda", "Holly", "Honey", "Honna", "Hope", "Hue", "Hye", "Ida", "Ideh", "Idola", "Idona", "Ila", "Ilana", "Ilona", "Ilse", "Iman", "Ina", "India", "Indu", "Ines", "Inga", "Io", "Iona", "Irem", "Irene", "Irina", "Iris", "Irma", "Isis", "Isoke", "Israt", "Istas", "Iti", "Itzel", "Iva", "Ivana", "Ivory", "Ivy", "Jada", "Jade", "Jael", "Jaen", "Jaina", "Jala", "Jamee", "Jamie", "Jana", "Jane", "Janet", "Janna", "Jaya", "Jayne", "Jehan", "Jenay", "Jeno", "Jesal", "Jewel", "Jiera", "Jihan", "Jina", "Jinx", "Joan", "Jobey", "Jody", "Joesa", "Jolan", "Jolie", "Jora", "Joy", "Joyce", "Juana", "Juhi", "Julie", "June", "Jyoti", "Kacey", "Kaia", "Kaie", "Kaili", "Kaimi", "Kajal", "Kajol", "Kajsa", "Kakra", "Kala", "Kalea", "Kali", "Kalia", "Kalie", "Kama", "Kambo", "Kamea", "Kamna", "Kara", "Karen", "Kari", "Karka", "Karli", "Kasa", "Kate", "Kaula", "Kaya", "Kayla", "Kazia", "Keara", "Keely", "Kelda", "Kelly", "Kepa", "Kerri", "Kerzi", "Kesi", "Kesia", "Kezia", "Kiah", "Kiana", "Kiele", "Kiley", "Kiona", "Kira", "Kiran", "Kirby", "Kirti", "Kisa", "Kiska", "Kissa", "Kitu", "Koko", "Komal", "Koren", "Kriti", "Krupa", "Kuhuk", "Kumud", "Kunti", "Kusum", "Kyla", "Kylie", "Kyna", "Kyra", "Lacey", "Lacy", "Lala", "Lan", "Lana", "Lani", "Lara", "Lari", "Laria", "Lark", "Lata", "Laura", "Laxmi", "Layna", "Leah", "Leala", "Leba", "Ledah", "Lee L", "Leila", "Lena", "Lene", "Leola", "Lesh", "Leta", "Letha", "Leyna", "Lia", "Liana", "Liani", "Liese", "Lila", "Lilah", "Lily", "Lina", "Linda", "Linh", "Linne", "Liora", "Lisa", "Litsa", "Liv", "Livia", "Locke", "Lois", "Lola", "Lore", "Lorna", "Lotus", "Love", "Lucia", "Lucy", "Lulu", "Luna", "Lupe", "Lydia", "Lynn", "Lyra", "Lyris", "Mab", "Mabel", "Madge", "Madhu", "Madra", "Maeve", "Magan", "Magda", "Magna", "Maia", "Maida", "Maine", "Maj", "Mala", "Malca", "Mali", "Malka", "Malu", "Malva", "Mamta", "Manda", "Mandy", "Manju", "Mansi", "Mara", "Maren", "Maria", "Marie", "Marna", "Marny", "Marta", "Mary", "Maud", "Maude", "Maura", "May", "Maya", "Meda", "Medea", "Medha", "Meena", "Meera", "Megan", "Megha", "Mei", "Meira", "Mekia", "Mela", "Melba", "Melia", "Mena", "Mercy", "Meris", "Merit", "Merle", "Merry", "Mesha", "Meta", "Mia", "Mily", "Mimi", "Minda", "Minka", "Minna", "Minta", "Mira", "Nada", "Nadia", "Naia", "Naida", "Naina", "Nan", "Nancy", "Nanna", "Naomi", "Napea", "Nara", "Narda", "Naysa", "Neala", "Neci", "Neda", "Neena", "Neeta", "Neha", "Nell", "Neola", "Neoma", "Neria", "Nerin", "Nessa", "Netta", "Neva", "Neysa", "Nhu", "Nia", "Nicia", "Nidra", "Niju", "Nika", "Nimah", "Nimmi", "Nimue", "Nina", "Niobe", "Nira", "Niral", "Nissa", "Nita", "Niti", "Nitu", "Nixie", "Nola", "Nora", "Nova", "Noya", "Nuray", "Nydia", "Nyx", "Oanez", "Oda", "Odea", "Odera", "Olga", "Omega", "Ona", "Onenn", "Onida", "Oona", "Opal", "Oprah", "Ora", "Orane", "Oriel", "Orla", "Orva", "Padma", "Palma", "Pamee", "Pansy", "Panya", "Parul", "Patia", "Patty", "Paula", "Pavi", "Payal", "Pazia", "Pearl", "Peggy", "Pemba", "Penda", "Peni", "Peony", "Pepin", "Petra", "Pia", "Pilar", "Pixie", "Polly", "Pooja", "Poppy", "Prema", "Prima", "Prita", "Priti", "Priya", "Purva", "Purvi", "Pusti", "Qamra", "Queen", "Raeka", "Rahab", "Rain", "Raina", "Rajni", "Rakhi", "Ramla", "Ramya", "Randi", "Rane", "Rani", "Rania", "Rasna", "Rati", "Rayma", "Reena", "Rekha", "Reman", "Remy", "Rena", "Rhea", "Rhoda", "Ria", "Riane", "Rima", "Rina", "Risa", "Rita", "Ritu", "Riva", "Robin", "Rona", "Rosa", "Rose", "Ruby", "Rue", "Rumer", "Runa", "Rupa", "Rupal", "Ruth", "Ryba", "Saba", "Sabra", "Sadb", "Sade", "Sadie", "Safa", "Saffi", "Saida", "Sajni", "Sakti", "Salal", "Sally", "Salwa", "Samma", "Samta", "Samye", "Sapna", "Sarah", "Sarai", "Sarea", "Saree", "Saru", "Saryu", "Sashi", "Saxon", "Scota", "Seema", "Sela", "Selby", "Selma", "Semra", "Senta", "Sesha", "Seve", "Sezen", "Shako", "Shana", "Shani", "Shawn", "Sheba", "Shela", "Shian", "Shira", "Shobi", "Shri", "Sibel", "Sibyl", "Sidra", "Signe", "Siham", "Silei", "Simba", "Sine", "Siran", "Siv", "Skyla", "Smita", "Sneh", "Sobha", "Sona", "Sonal", "Sonia", "Spica", "Sruti", "Storm", "Suchi", "Suma", "Sumey", "Susan", "Swati", "Sweta", "Syna", "Syshe", "Taci", "Tacy", "Taffy", "Taima", "Tainn", "Taipa", "Taja", "Tajsa", "Tala", "Tale", "Talia", "Tam", "Tama", "Tammy", "Tanu", "Tanvi", "Tanya", "Tapi", "Tapti", "Tara", "Taryn", "Tasha", "Tatum", "Tavia", "Tayce", "Tayen", "Tehya", "Tejal", "Teji", "Tekla", "Tema", "Terhi", "Terra", "Tesia", "Tess", "Tessa", "Thais", "Thana", "Thara", "Thea", "Thera", "Thyra", "Tia", "Tiara", "Tilda", "Tina", "Tirza", "Tobit", "Tola", "Tona", "Tonia", "Topaz", "Toral", "Tosia", "Tove", "Tracy", "Tresa", "Treva", "Trina", "Trind", "Troy", "Trudy", "Tryne", "Tully", "Tusti", "Twila", "Udaya", "Udele", "Ula", "Ulima", "Ulla", "Ulva", "Uma", "Umay", "Umnia", "Una", "Unity", "Unn", "Unna", "Urit", "Ursa", "Usha", "Ushma", "Usoa", "Uta", "Vada", "Vala", "Valda", "Vania", "Vanya", "Vara", "Varda", "Veena", "Vega", "Vera", "Verda", "Vesna", "Vesta", "Vevay", "Vidya", "Vita", "Wanda", "Wenda", "Wendy", "Wilda", "Winda", "Wynfl", "Wynn", "Wynne", "Xandy", "Xena", "Xenia", "Xuxa", "Xylia", "Xyza", "Yaffa", "Yamka", "Ydel", "Yedda", "Yeliz", "Yeva", "Ylwa", "Yudit", "Zada", "Zahar", "Zahra", "Zaida", "Zaira", "Zakia", "Zalia", "Zama", "Zan", "Zana", "Zara", "Zaria", "Zarna", "Zasha", "Zayit", "Zaza", "Zea", "Zee", "Zeeba", "Zelda", "Zelia", "Zelma", "Zena", "Zenda", "Zenia", "Zera", "Zetta", "Zeva", "Zia", "Zila", "Zilia", "Zilla", "Zilli", "Zilya", "Zina", "Ziona", "Zisel", "Zita", "Ziva", "Zizi", "Zoe", "Zoila", "Zola", "Zona", "Zonda", "Zora", "Zotia", "Zula", "Zuza" };

    protected override void Start()
    {
        // The subscription is made before any widget lookup, so OnDestroy must be able to remove
        // it even if a later step in Start fails; the null check there covers only the case where
        // Start never ran.
        mModel = ModelManager.GetModel<CityModel>();
        mModel.AddObserver("ChangeName", OnChangeSucceed);

        // Every path is relative to this popup's own transform, so the prefab hierarchy must
        // contain these child names.
        mInput = UnityHelper.Get<UIInput>(transform, "Input");
        mTips = UnityHelper.GetObject(transform, "Tips");
        mBtnRandom = UnityHelper.GetButton(transform, "btnRandom");
        mBtnCancel = UnityHelper.GetButton(transform, "Buttons/Cancel");
        mBtnConfirm = UnityHelper.GetButton(transform, "Buttons/Confirm");

        // Handlers are attached once here. All three buttons only act through these delegates.
        EventDelegate.Add(mBtnRandom.onClick, OnClickRandom);
        EventDelegate.Add(mBtnCancel.onClick, OnClickCancel);
        EventDelegate.Add(mBtnConfirm.onClick, OnClickConfirm);

        // Each button's text comes from its child "Label" and is looked up by language key, not
        // read from the prefab.
        UnityHelper.GetLabel(mBtnCancel.transform, "Label").text = XmlModel.GetLanguage("com_cancel");
        UnityHelper.GetLabel(mBtnConfirm.transform, "Label").text = XmlModel.GetLanguage("com_confirm");
        UnityHelper.GetLabel(mTips.transform, "Label").text = XmlModel.GetLanguage("town_changnameuse");
        mInput.defaultText = XmlModel.GetLanguage("town_inputname");
        mLblTitle = UnityHelper.GetLabel(transform, "Title");
        mLblTitle.text = XmlModel.GetLanguage("town_gai");

        // base.Start runs only after every widget field is assigned, so any base-class work that
        // reaches CommitData finds mTips, mBtnCancel and mInput set.
        base.Start();
    }

    /// <summary>
    /// When cancelling is not allowed, the player can only leave by confirming a name. The tips and
    /// cancel button are hidden, and the input starts with a random name. When hasCancel is true,
    /// nothing changes here.
    /// </summary>
    protected override void CommitData()
    {
        if (!hasCancel)
        {
            mTips.SetActive(false);
            mBtnCancel.gameObject.SetActive(false);
            OnClickRandom();
        }
    }

    private void OnChangeSucceed(object data)
    {
        // Sets step_point to 8 before closing. Closing destroys the object, which then runs
        // OnDestroy and removes this observer.
        GlobalModel.GetUser().step_point = 8;
        OnClickCancel();
    }

    private void OnClickRandom()
    {
        // The int overload of UnityEngine.Random.Range excludes its upper bound, so each index
        // falls in 0..Length-1. For NO1, that is 0..25. The result replaces anything typed in the
        // input.
        mInput.value = NO1[UnityEngine.Random.Range(0, NO1.Length)] + NO2[UnityEngine.Random.Range(0, NO2.Length)] + NO3[UnityEngine.Random.Range(0, NO3.Length)];
    }

    private void OnClickCancel()
    {
        // Destroys the popup directly. Unity completes the destruction at the end of the frame,
        // and OnDestroy then detaches the model observer.
        UnityEngine.Object.Destroy(gameObject);
    }

    private void OnClickConfirm()
    {
        string name = mInput.value;
        // An empty or null input only shows an alert. No request is sent, and the popup stays
        // open.
        if (name == null || name == string.Empty)
        {
            LabelAlert.Show(XmlModel.GetLanguage("town_input"));
            return;
        }
        // The check against the current nickname is an exact string comparison, with no trimming
        // or case folding.
        if (name == GlobalModel.GetUser().nickname)
        {
            LabelAlert.Show(XmlModel.GetLanguage("city_tong"));
            return;
        }
        // Sending does not close the popup. It closes only when the "ChangeName" notification
        // reaches OnChangeSucceed, or when the player cancels.
        mModel.RequsetChangeName(name);
    }

    /// <summary>
    /// hasCancel defaults to true, so plain Show() keeps the cancel button.
    /// </summary>
    public static void Show(bool hasCancel = true)
    {
        var prefab = AssetManager.LoadAtModule("ChangeNamePopup", "Town");
        var obj = UnityEngine.Object.Instantiate(prefab) as GameObject;
        PopupManager.AddPopup(obj, true, true, null);
        // The component is fetched from the new instance so hasCancel can be set before
        // InvalidNow. Setting it after InvalidNow would let the commit see the old value.
        var popup = obj.GetComponent<ChangeNamePopup>();
        popup.hasCancel = hasCancel;
        popup.InvalidNow();
    }

    private void OnDestroy()
    {
        // mModel is null when the object is destroyed before Start ran, and then there is no
        // observer to remove.
        if (mModel != null)
        {
            mModel.RemoveObserver("ChangeName", OnChangeSucceed);
        }
    }
}
