namespace ZenteVex.I18N.Translations
{
    public sealed class Main : Dictionary
    {
        private void FillRussian()
        {
            this._translation["form_title"] = "Сохраненные запросы";
            this._translation["form_saved_query"] = "Выберите сохраненный запрос:";
            this._translation["form_button"] = "Получить данные";
            this._translation["form_load_select_error"] = "Не удалось получить список сохраненных запросов";
            this._translation["support"] = "поддержка:";
            this._translation["saved_search_query"] = "Сохраненный запрос:";
        }
        
        private void FillEnglish()
        {
            this._translation["form_title"] = "Saved queries";
            this._translation["form_saved_query"] = "Choose saved search query:";
            this._translation["form_button"] = "Get the data";
            this._translation["form_load_select_error"] = "No saved query list received";
            this._translation["support"] = "support:";
            this._translation["saved_search_query"] = "Saved search query:";
        }
        
        private System.Collections.Generic.Dictionary<string, string> _translation = new System.Collections.Generic.Dictionary<string, string>();
        
        public Main() : base("")
        {
        }
    }
}
