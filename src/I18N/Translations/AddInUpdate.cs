/*
 * Holds the Russian and English strings for the add-in's update dialog and its messages.
 * Dictionary.LoadTranslations finds this class by namespace, creates it and calls FillRussian and
 * FillEnglish in turn. After each call it copies the private _translation field. Both methods fill
 * the same keys, so every language table has the full key set.
 */
using System;
using System.Collections.Generic;

namespace ZenteVex.I18N.Translations
{
    public sealed class AddInUpdate : Dictionary
    {
        /// <summary>
        /// The method name must be Fill followed by the ELanguage member name exactly, because the
        /// loader finds it by reflection as a private instance method.
        /// </summary>
        private void FillRussian()
        {
            _translation["form_title"] = "Загрузка обновлений";
            _translation["form_download_updates"] = "Загрузка последнего установщика";
            // Environment.NewLine splits the message across two lines when it is shown.
            _translation["need_update_text"] = "Для продолжения работы необходимо обновить надстройку до последней версии." +
                                               Environment.NewLine + "Запустить процесс обновления?";
            _translation["available_update_text"] = "Доступно обновление надстройки до последней версии." +
                                               Environment.NewLine + "Запустить процесс обновления?";
            _translation["after_update_text"] = "Обновления будут применены после зарытия всех окон Excel";
            _translation["error_update_text"] = "Не удалось загрузить обновление";
            _translation["need_update_title"] = "Обновление надстройки Galnerel";
            _translation["no_updates"] = "Обновления не найдены";
        }

        private void FillEnglish()
        {
            _translation["form_title"] = "Updates downloading";
            _translation["form_download_updates"] = "Downloading last installer";
            _translation["need_update_text"] = "You need the latest version of add-in to continue working with it." +
                                               Environment.NewLine + "Do you want to start ZenteVex updating?";
            _translation["available_update_text"] = "A new version is available." +
                                               Environment.NewLine + "Do you want to start ZenteVex updating?";
            _translation["after_update_text"] = "Updating will be applied after closing all Excel's windows";
            _translation["error_update_text"] = "Can't download updating";
            _translation["need_update_title"] = "ZenteVex Updating";
            _translation["no_updates"] = "Updates are not found";
        }

        /// <summary>
        /// The loader reads this field by its exact name as a private instance field; if it were
        /// renamed, the class would be stored with no language tables.
        /// </summary>
        private Dictionary<string, string> _translation = new Dictionary<string, string>();
    }
}
