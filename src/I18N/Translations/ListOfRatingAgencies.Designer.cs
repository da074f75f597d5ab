namespace ZenteVex.I18N.Translations
{
    public class ListOfRatingAgencies : Dictionary
    {
        private void FillRussian()
        {
            this._translation["support"] = "поддержка:";
            this._translation["title"] = "Список рейтинговых агентств и шкал";
            this._translation["field_name_of_agency"] = "Название рейтингового агентства";
            this._translation["field_id_of_agency"] = "ID рейтингового агентства";
            this._translation["field_name_of_scale"] = "Название рейтинговой шкалы";
            this._translation["field_id_of_scale"] = "ID рейтинговой шкалы";
        }
        
        private void FillEnglish()
        {
            this._translation["support"] = "support:";
            this._translation["title"] = "Rating agencies and scales";
            this._translation["field_name_of_agency"] = "Rating Agency";
            this._translation["field_id_of_agency"] = "Rating Agency ID";
            this._translation["field_name_of_scale"] = "Rating Scale";
            this._translation["field_id_of_scale"] = "Rating Scale ID";
        }
        
        private System.Collections.Generic.Dictionary<string, string> _translation = new System.Collections.Generic.Dictionary<string, string>();
        
        public ListOfRatingAgencies() : base("")
        {
        }
    }
}
