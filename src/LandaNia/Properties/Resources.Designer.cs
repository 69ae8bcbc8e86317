namespace LandaNia.Properties {
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスによって、ResGen
    // または Visual Studio のようなツールを使用して自動的に生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションを指定して
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LandaNia.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての resource lookup の現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   System.Drawing.Icon に類似した型 (Icon) のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Icon AppIcon {
            get {
                object obj = ResourceManager.GetObject("AppIcon", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型 (Bitmap) のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap AppIcon128 {
            get {
                object obj = ResourceManager.GetObject("AppIcon128", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型 (Bitmap) のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap AppIcon16 {
            get {
                object obj = ResourceManager.GetObject("AppIcon16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型 (Bitmap) のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap down {
            get {
                object obj = ResourceManager.GetObject("down", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型 (Bitmap) のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap film {
            get {
                object obj = ResourceManager.GetObject("film", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型 (Bitmap) のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap film_end {
            get {
                object obj = ResourceManager.GetObject("film_end", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型 (Bitmap) のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap film_one {
            get {
                object obj = ResourceManager.GetObject("film_one", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型 (Bitmap) のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap film_start {
            get {
                object obj = ResourceManager.GetObject("film_start", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型 (Bitmap) のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap FolderIcon {
            get {
                object obj = ResourceManager.GetObject("FolderIcon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型 (Bitmap) のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap media {
            get {
                object obj = ResourceManager.GetObject("media", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型 (Bitmap) のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap minus {
            get {
                object obj = ResourceManager.GetObject("minus", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型 (Bitmap) のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap nothing_movie_small {
            get {
                object obj = ResourceManager.GetObject("nothing_movie_small", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型 (Bitmap) のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap plus {
            get {
                object obj = ResourceManager.GetObject("plus", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型 (Bitmap) のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap QuestionMark {
            get {
                object obj = ResourceManager.GetObject("QuestionMark", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型 (Bitmap) のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap refresh {
            get {
                object obj = ResourceManager.GetObject("refresh", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   1時間 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_1hour {
            get {
                return ResourceManager.GetString("String_1hour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   1分 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_1minute {
            get {
                return ResourceManager.GetString("String_1minute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   1秒 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_1second {
            get {
                return ResourceManager.GetString("String_1second", resourceCulture);
            }
        }
        
        /// <summary>
        ///   このアプリケーションについて に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_About {
            get {
                return ResourceManager.GetString("String_About", resourceCulture);
            }
        }
        
        /// <summary>
        ///   キャンセル に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_CancelButtonText {
            get {
                return ResourceManager.GetString("String_CancelButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CLIPAV\MEDIA に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_ClipMediaPath {
            get {
                return ResourceManager.GetString("String_ClipMediaPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} をコピーしています... に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_Copying {
            get {
                return ResourceManager.GetString("String_Copying", resourceCulture);
            }
        }
        
        /// <summary>
        ///   指定したフォルダには、既にコピーされているため中止しました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_Error_AlreadyCopy {
            get {
                return ResourceManager.GetString("String_Error_AlreadyCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アプリケーションを終了します。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_Error_ApplicationWillBeTerminated {
            get {
                return ResourceManager.GetString("String_Error_ApplicationWillBeTerminated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   選択したフォルダにファイルをコピーできませんでした に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_Error_Copy {
            get {
                return ResourceManager.GetString("String_Error_Copy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   エラーが発生しました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_Error_ErrorHasOccurred {
            get {
                return ResourceManager.GetString("String_Error_ErrorHasOccurred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ビデオのプレビューに失敗しました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_Error_MissingPreviewApp {
            get {
                return ResourceManager.GetString("String_Error_MissingPreviewApp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   トランスコード処理が設定されていません に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_Error_MissingTrasncodeApp {
            get {
                return ResourceManager.GetString("String_Error_MissingTrasncodeApp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   他のユーザーがログオンしています new lineXbox Oneの電源を切るか再起動するか、ログオフまたは切断してください。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_Error_MultiUser {
            get {
                return ResourceManager.GetString("String_Error_MultiUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ビデオIDが選択されていないか、選択に誤りがあります に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_Error_VolumeSelect {
            get {
                return ResourceManager.GetString("String_Error_VolumeSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   残り時間を見積もっています... に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_EstimatingTimeRemaining {
            get {
                return ResourceManager.GetString("String_EstimatingTimeRemaining", resourceCulture);
            }
        }
        
        /// <summary>
        ///   外部アプリケーション設定 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_ExternalApplicationSettings {
            get {
                return ResourceManager.GetString("String_ExternalApplicationSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}時間 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_Hours {
            get {
                return ResourceManager.GetString("String_Hours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   meta.htm に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_MetaFileName {
            get {
                return ResourceManager.GetString("String_MetaFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}分 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_Minutes {
            get {
                return ResourceManager.GetString("String_Minutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   OK に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_OkButtonText {
            get {
                return ResourceManager.GetString("String_OkButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   オプション に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_Option {
            get {
                return ResourceManager.GetString("String_Option", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}秒 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_Seconds {
            get {
                return ResourceManager.GetString("String_Seconds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ビデオ再生アプリケーションの選択 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_SelectPlaybackApplication {
            get {
                return ResourceManager.GetString("String_SelectPlaybackApplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   トランスコード用アプリケーションの選択 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_SelectTranscodeApplication {
            get {
                return ResourceManager.GetString("String_SelectTranscodeApplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   残り時間 {0} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_TimeRemaining {
            get {
                return ResourceManager.GetString("String_TimeRemaining", resourceCulture);
            }
        }
        
        /// <summary>
        ///   バージョン に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string String_Version {
            get {
                return ResourceManager.GetString("String_Version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型 (Bitmap) のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap up {
            get {
                object obj = ResourceManager.GetObject("up", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型 (Bitmap) のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap videofolder {
            get {
                object obj = ResourceManager.GetObject("videofolder", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
