namespace SELSAVIO.MVC
{
    /// <summary>
    /// State for a chat or message item that can show a translation of its text.
    /// </summary>
    public interface ITranslator
    {
        bool isShowTranslation
        {
            get;
            set;
        }

        /// <summary>
        /// Tracks a request in progress so a second one is not started.
        /// </summary>
        bool isTranslating
        {
            get;
            set;
        }

        string translation_msg
        {
            get;
            set;
        }

        string source_msg
        {
            get;
        }

        /// <summary>
        /// Read-only; set by the implementing item.
        /// </summary>
        bool hasTranslation
        {
            get;
        }

        /// <summary>
        /// Height without the translation, and height with it below, used for list layout.
        /// </summary>
        float itemheight
        {
            get;
            set;
        }

        float itemtranslationheight
        {
            get;
            set;
        }

        /// <summary>
        /// 原始语言
        /// </summary>
        /// <value>The fromlan.</value>
        string from_lang
        {
            get;
            set;
        }

        /// <summary>
        /// 是否可以翻译 
        /// </summary>
        /// <value><c>true</c> if can translation; otherwise, <c>false</c>.</value>
        bool canTranslation
        {
            get;
        }

        /// <summary>
        /// 是否可以显示翻译提示
        /// </summary>
        /// <value><c>true</c> if canshow tips; otherwise, <c>false</c>.</value>
        bool canshowTips
        {
            get;
        }
    }

}
