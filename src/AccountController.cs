/*
 * Drives a popup with two panels, a login form and a registration form, each found by child path
 * under this object and labelled from language keys. Button clicks read the input fields, check
 * them and pass the request to the shared LoginModel. The model answers through named observer
 * events, which Start subscribes to and OnDestroy removes. A successful login saves the
 * credentials in PlayerPrefs so the next Start prefills them. A successful registration copies the
 * new credentials into the login form and logs in at once.
 */
using UnityEngine;


public class AccountController : Script
{
    /// <summary>
    /// Login and registration panels; OnRegister hides the first and shows the second.
    /// </summary>
    private GameObject mLogin;
    private GameObject mRegister;

    private UIInput mLoginUsername;
    private UIInput mLoginPassword;
    private UIInput mRegisterUsername;
    private UIInput mRegisterPassword1;
    private UIInput mRegisterPassword2;

    /// <summary>
    /// Obtained from ModelManager in Start and used for every request and for the observer
    /// registrations that OnDestroy removes.
    /// </summary>
    private LoginModel mModel;

    protected override void Start()
    {
        base.Start();
        // Each event name is paired with its handler here and removed with the same name and
        // delegate in OnDestroy, so a destroyed popup no longer reacts to model events.
        mModel = ModelManager.GetModel<LoginModel>();
        mModel.AddObserver("LoginSucceed", OnLoginSucceed);
        mModel.AddObserver("RegisterSucceed", OnRegisterSucceed);
        mModel.AddObserver("RegisterFailed", OnRegisterFailed);

        mLogin = UnityHelper.GetObject(this.transform, "Login");
        UnityHelper.GetLabel(mLogin, "Title").text = XmlModel.GetLanguage("login_login");
        UnityHelper.GetLabel(mLogin, "Form/Username/Label").text = XmlModel.GetLanguage("login_account");
        UnityHelper.GetLabel(mLogin, "Form/Password/Label").text = XmlModel.GetLanguage("login_password");
        UnityHelper.GetLabel(mLogin, "Register/Label").text = XmlModel.GetLanguage("login_register");
        UnityHelper.GetLabel(mLogin, "Login/Label").text = XmlModel.GetLanguage("login_login");
        mLoginUsername = UnityHelper.Get<UIInput>(mLogin, "Form/Username/Input");
        mLoginUsername.defaultText = XmlModel.GetLanguage("login_inputaccount");
        mLoginPassword = UnityHelper.Get<UIInput>(mLogin, "Form/Password/Input");
        mLoginPassword.defaultText = XmlModel.GetLanguage("login_inputpassword");
        // Prefills from the values saved by OnLoginSucceed; when the keys were never saved,
        // GetString returns an empty string and the fields start empty.
        mLoginUsername.value = PlayerPrefs.GetString("username");
        mLoginPassword.value = PlayerPrefs.GetString("password");
        

        mRegister = UnityHelper.GetObject(this.transform, "Register");
        UnityHelper.GetLabel(mRegister, "Title").text = XmlModel.GetLanguage("login_register");
        UnityHelper.GetLabel(mRegister, "Form/Username/Label").text = XmlModel.GetLanguage("login_account");
        UnityHelper.GetLabel(mRegister, "Form/Password1/Label").text = XmlModel.GetLanguage("login_password");
        UnityHelper.GetLabel(mRegister, "Form/Password2/Label").text = XmlModel.GetLanguage("login_confirmpassword");
        UnityHelper.GetLabel(mRegister, "Register/Label").text = XmlModel.GetLanguage("login_register");
        mRegisterUsername = UnityHelper.Get<UIInput>(mRegister, "Form/Username/Input");
        mRegisterUsername.defaultText = XmlModel.GetLanguage("login_inputaccount");
        mRegisterPassword1 = UnityHelper.Get<UIInput>(mRegister, "Form/Password1/Input");
        mRegisterPassword1.defaultText = XmlModel.GetLanguage("login_inputpassword");
        mRegisterPassword2 = UnityHelper.Get<UIInput>(mRegister, "Form/Password2/Input");
        mRegisterPassword2.defaultText = XmlModel.GetLanguage("login_inputpassword");

        // Both panels have a child named Register: on the login panel it switches to the
        // registration panel, and on the registration panel it submits the form.
        UIButton btnLogin = UnityHelper.GetButton(mLogin, "Login");
        UIButton btnRegister = UnityHelper.GetButton(mLogin, "Register");
        UIButton btnRegisterUp = UnityHelper.GetButton(mRegister, "Register");

        // Close sits directly under this object, so one button serves either panel.
        UIButton btnClose = UnityHelper.GetButton(transform, "Close");

        EventDelegate.Add(btnLogin.onClick, OnLogin);
        EventDelegate.Add(btnRegister.onClick, OnRegister);
        EventDelegate.Add(btnRegisterUp.onClick, OnRegisterLogin);
        EventDelegate.Add(btnClose.onClick, OnClose);


    }

    private void OnDestroy()
    {
        mModel.RemoveObserver("LoginSucceed", OnLoginSucceed);
        mModel.RemoveObserver("RegisterSucceed", OnRegisterSucceed);
        mModel.RemoveObserver("RegisterFailed", OnRegisterFailed);
    }

    /// <summary>
    /// Expects the model to pass an AccountValue; its username and password are written to
    /// PlayerPrefs for the next Start, then the popup closes.
    /// </summary>
    private void OnLoginSucceed(object data)
    {
        AccountValue user = data as AccountValue;
        PlayerPrefs.SetString("username", user.username);
        PlayerPrefs.SetString("password", user.password);
        OnClose();
    }

    /// <summary>
    /// data is shown as a notice text. The login fields receive the new credentials before the
    /// registration fields are cleared, then OnLogin submits them, so registering also logs in
    /// without further input.
    /// </summary>
    private void OnRegisterSucceed(object data)
    {
        LabelAlert.Show(data.ToString(), null);
        mLoginUsername.value = mRegisterUsername.value;
        mLoginPassword.value = mRegisterPassword1.value;
        mRegisterUsername.value = string.Empty;
        mRegisterPassword1.value = string.Empty;
        mRegisterPassword2.value = string.Empty;
        OnClose();
        OnLogin();
    }

    private void OnRegisterFailed(object data)
    {
        Alert.Show(data.ToString(), string.Empty, Alert.YES);
    }

    /// <summary>
    /// Builds an AccountValue from the login fields; an empty username or password shows an alert
    /// and sends no request.
    /// </summary>
    private void OnLogin()
    {
        AccountValue user = new AccountValue();
        user.username = mLoginUsername.value;
        user.password = mLoginPassword.value;

        if(user.username.Length == 0 || user.password.Length == 0)
        {
            Alert.Show("账号或密码不能为空!!", string.Empty, Alert.YES);
            return;
        }

        // For the AppStore target the account is stored on the model and the platform login runs
        // with an empty argument; every other target sends DoLogin directly.
        if (Config.Target == PlatformTarget.AppStore)
        {
            mModel.SetAccount(user);
            mModel.DoPlatformLogin(string.Empty);
            return;
        }

        mModel.DoLogin(user);
    }

    private void OnRegister()
    {
        mLogin.SetActive(false);
        mRegister.SetActive(true);
    }

    /// <summary>
    /// Debug builds require only a username, overwrite both password fields with a fixed value and
    /// always use the test registration. Other builds require a username and a password, require
    /// both password fields to match, then use DoRegister for the AppStore target and
    /// DoTestRegister otherwise.
    /// </summary>
    private void OnRegisterLogin()
    {
        if (Config.IsDebug)
        {
            if (mRegisterUsername.value.Length == 0)
            {

                Alert.Show("账号不能为空！", string.Empty, Alert.YES);

                return;
            }

            mRegisterPassword1.value = "123456";
            mRegisterPassword2.value = "123456";

            mModel.DoTestRegister(mRegisterUsername.value, mRegisterPassword1.value);

        }
        else
        {

            if (mRegisterUsername.value.Length == 0 || mRegisterPassword1.value.Length == 0)
            {

                Alert.Show("账号或密码不能为空！", string.Empty, Alert.YES);

                return;
            }

            // Plain string comparison, so a difference in case or spacing counts as a mismatch.
            if (mRegisterPassword1.value != mRegisterPassword2.value)
            {

                Alert.Show("两次密码不一致！", string.Empty, Alert.YES);

                return;
            }

            if (Config.Target == PlatformTarget.AppStore)
            {
                mModel.DoRegister(mRegisterUsername.value, mRegisterPassword1.value);
                return;
            }

            mModel.DoTestRegister(mRegisterUsername.value, mRegisterPassword1.value);
        }
    }

    private void OnClose()
    {
        // Removes this popup through PopupManager with true as the second argument, as the channel
        // popup does; the fast-login popup passes false.
        PopupManager.RemovePopup(this.gameObject, true);

    }

    /// <summary>
    /// Loads the AccountWindow prefab from the Login module, instantiates it and registers it as a
    /// popup under parent; Start then wires up the new instance.
    /// </summary>
    public static void Show(Transform parent)
    {
        GameObject prefab = AssetManager.LoadAtModule("AccountWindow", "Login");
        GameObject go = Instantiate(prefab) as GameObject;
        PopupManager.AddPopup(go, true, true, parent);
    }

}
