/*
 * Supplies the update dialog texts in Russian and English for the localization provider.
 * LocalizationLibrary creates one instance by reflection and calls FillRussian, then FillEnglish,
 * copying _translation after each call. Both methods therefore write into the same dictionary, and
 * the keys each one sets decide what each copy holds.
 */
using System;
using System.Collections.Generic;

// ReSharper disable InconsistentNaming

namespace ZenteVex.Localization.Translations
{
    /// <summary>
    /// Локализация класса AddInUpdate
    /// </summary>
    public sealed class AddInUpdate
    {
        /// <summary>
        /// Read by reflection under this exact name; if it is renamed, the library skips this
        /// class's dictionaries.
        /// </summary>
        private Dictionary<string, string> _translation = new Dictionary<string, string>();

        /// <summary>
        /// Found by reflection as Fill plus the enum name, so the name must stay FillRussian, and
        /// the method takes no parameters.
        /// </summary>
        private void FillRussian()
        {
            _translation["form_title"] = "Загрузка обновлений";
            _translation["form_download_updates"] = "Загрузка последнего установщика";
            // Environment.NewLine puts the message and its question on two separate lines in the
            // dialog.
            _translation["need_update_text"] = "Для продолжения работы необходимо обновить надстройку до последней версии." + Environment.NewLine + "Запустить процесс обновления?";
            _translation["available_update_text"] = "Доступно обновление надстройки до последней версии." + Environment.NewLine + "Запустить процесс обновления?";
            _translation["after_update_text"] = "Обновления будут применены после зарытия всех окон Excel";
            _translation["error_update_text"] = "Не удалось загрузить обновление";
            _translation["need_update_title"] = "Обновление надстройки Galnerel";
            _translation["error_no_installator_text"] = "Не найден файл установочника с обновлением";
            _translation["error_zip_text"] = "Архив с обновлением отсутствует или поврежден";
            _translation["error_title"] = "Ошибка";
            _translation["no_updates"] = "Обновления не найдены";
        }

        /// <summary>
        /// Must set every key that FillRussian sets, because a key left out here keeps its Russian
        /// text in the English copy.
        /// </summary>
        private void FillEnglish()
        {
            _translation["form_title"] = "Updates downloading";
            _translation["form_download_updates"] = "Downloading last installer";
            _translation["need_update_text"] = "You need the latest version of add-in to continue working with it." + Environment.NewLine + "Do you want to start ZenteVex updating?";
            _translation["available_update_text"] = "A new version is available." + Environment.NewLine + "Do you want to start ZenteVex updating?";
            _translation["after_update_text"] = "Updating will be applied after closing all Excel's windows";
            _translation["error_update_text"] = "Can't download updating";
            _translation["need_update_title"] = "ZenteVex Updating";
            _translation["error_no_installator_text"] = "Update installer file is not found";
            _translation["error_zip_text"] = "Update archive is missing or damaged";
            _translation["error_title"] = "Error";
            _translation["no_updates"] = "Updates are not found";
        }
    }
}
