/*
 * The add-in: its start (log, settings, language, translations, the stored sign-in), the ribbon and
 * the COM object it hands to Office, the sign-in state that the ribbon, the REST layer and the COM
 * object read, sign-out from the ribbon, and what happens when the service reports that the session
 * has expired.
 */
using System;
using System.Linq;
using ZenteVex.Helpers;
using ZenteVex.Localization;
using ZenteVex.Settings;
using ZenteVex.User;

namespace ZenteVex
{
    public partial class ThisAddIn
    {
        /// <summary>
        /// Авторизован ли пользователь
        /// </summary>
        public static bool IsAuthorized
        {
            get => Information.IsAuthorized;
            set => Information.IsAuthorized = value;
        }

        /// <summary>
        /// Контакт авторизованного пользователя, 0 без авторизации
        /// </summary>
        public static int UserContactId
        {
            get => Information.ContactId;
            set => Information.ContactId = value;
        }

        /// <summary>
        /// Адрес файла с описанием последней версии add-in
        /// </summary>
        public static string VersionInfoUrl => General.UriAddInVersion.AbsoluteUri;

        private const string StartupGroup = "Startup";

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            Logger.Instance.Debug("Запуск add-in", StartupGroup, 0, 1);
            General.LoadSettings();
            var language = Localization.Language.ListLanguages.FirstOrDefault(c => c.ToISO() == Properties.Settings.Default.Language);
            if (language != ELanguage.None)
                SetLanguage(language);
            Logger.Instance.Debug($"Язык: {Localization.Language.CurrentLanguage}, {I18N.Language.CurrentLanguage}", StartupGroup);
            I18N.Dictionary.LoadTranslations();

            // Сохранённая авторизация: без кода подтверждения, если устройство ещё не подтверждено, остаёмся без авторизации
            if (General.Settings.IsSaveAuth && !string.IsNullOrEmpty(General.Settings.UserLogin))
            {
                try
                {
                    var response = new REST.Includes.Pinger().Authorize(General.Settings.UserLogin, General.Settings.UserPassword);
                    if (response.Auth != null && !string.IsNullOrEmpty(response.Auth.Login))
                    {
                        UserContactId = response.Auth.ContactId;
                        IsAuthorized = true;
                    }
                }
                catch (Exception exc)
                {
                    Logger.Instance.Error(exc.Message, StartupGroup);
                }
            }

            InvalidateRibbon();
        }

        protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return new Menu.Ribbon { OnLogoutEvent = OnLogout };
        }

        protected override object RequestComAddInAutomationService()
        {
            return new Libs.Com.Utils();
        }

        /// <summary>
        /// Пользователь подтвердил выход на ленте
        /// </summary>
        private static void OnLogout()
        {
            IsAuthorized = false;
            UserContactId = 0;
            InvalidateRibbon();
        }

        /// <summary>
        /// Язык интерфейса для обоих наборов переводов
        /// </summary>
        internal static void SetLanguage(ELanguage language)
        {
            Localization.Language.SetCurrentLanguage(language);
            I18N.Language.SetCurrentLanguage(language == ELanguage.Russian ? I18N.ELanguage.Russian : I18N.ELanguage.English);
        }

        /// <summary>
        /// До Ribbon_Load лента ещё не получена от Office, и обновлять нечего
        /// </summary>
        private static void InvalidateRibbon()
        {
            try
            {
                Menu.Ribbon.InvalidateControls();
            }
            catch (Exception exc)
            {
                Logger.Instance.Debug(exc.Message, "Ribbon");
            }
        }

        /// <summary>
        /// Сервер сообщил, что сессия истекла: пользователь выходит и должен авторизоваться заново
        /// </summary>
        public static void SessionExpired()
        {
            lock (typeof(ThisAddIn))
            {
                if (!IsAuthorized)
                    return;

                IsAuthorized = false;
                UserContactId = 0;
            }

            Logger.Instance.Warning("Сессия истекла", "Session Expired");
            try
            {
                Menu.Ribbon.HideAllForms();
            }
            catch (Exception e)
            {
                Logger.Instance.Error(e.Message, "Session Expired");
            }

            InvalidateRibbon();
            try
            {
                PopupProvider.Show(MessagePopup.Notification("session_expired", "warning_caption"));
            }
            catch (Exception e)
            {
                Logger.Instance.Error(e.Message, "Session Expired");
            }
        }

        #region VSTO generated code

        private void InternalStartup()
        {
            this.Startup += new EventHandler(ThisAddIn_Startup);
        }

        #endregion
    }
}
