#pragma warning disable 1591

namespace LANRALIO.Resources {
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class BelveVikRes {
        
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal BelveVikRes() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LANRALIO.Resources.BelveVikRes", typeof(BelveVikRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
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
        ///   Ищет локализованную строку, похожую на все.
        /// </summary>
        internal static string AllText {
            get {
                return ResourceManager.GetString("all", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOAUX&gt; AUX.
        /// </summary>
        internal static string AUDIOAUX {
            get {
                return ResourceManager.GetString("AUDIOAUX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOCD&gt; CD.
        /// </summary>
        internal static string AUDIOCD {
            get {
                return ResourceManager.GetString("AUDIOCD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIODOWN&gt; Громкость--.
        /// </summary>
        internal static string AUDIODOWN {
            get {
                return ResourceManager.GetString("AUDIODOWN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOFM&gt; FM.
        /// </summary>
        internal static string AUDIOFM {
            get {
                return ResourceManager.GetString("AUDIOFM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOKEY0&gt; 0.
        /// </summary>
        internal static string AUDIOKEY0 {
            get {
                return ResourceManager.GetString("AUDIOKEY0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOKEY1&gt; 1.
        /// </summary>
        internal static string AUDIOKEY1 {
            get {
                return ResourceManager.GetString("AUDIOKEY1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOKEY2&gt; 2.
        /// </summary>
        internal static string AUDIOKEY2 {
            get {
                return ResourceManager.GetString("AUDIOKEY2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOKEY3&gt; 3.
        /// </summary>
        internal static string AUDIOKEY3 {
            get {
                return ResourceManager.GetString("AUDIOKEY3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOKEY4&gt; 4.
        /// </summary>
        internal static string AUDIOKEY4 {
            get {
                return ResourceManager.GetString("AUDIOKEY4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOKEY5&gt; 5.
        /// </summary>
        internal static string AUDIOKEY5 {
            get {
                return ResourceManager.GetString("AUDIOKEY5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOKEY6&gt; 6.
        /// </summary>
        internal static string AUDIOKEY6 {
            get {
                return ResourceManager.GetString("AUDIOKEY6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOKEY7&gt; 7.
        /// </summary>
        internal static string AUDIOKEY7 {
            get {
                return ResourceManager.GetString("AUDIOKEY7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOKEY8&gt; 8.
        /// </summary>
        internal static string AUDIOKEY8 {
            get {
                return ResourceManager.GetString("AUDIOKEY8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOKEY9&gt; 9.
        /// </summary>
        internal static string AUDIOKEY9 {
            get {
                return ResourceManager.GetString("AUDIOKEY9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOLAUX&gt; AUX.
        /// </summary>
        internal static string AUDIOLAUX {
            get {
                return ResourceManager.GetString("AUDIOLAUX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOLCD&gt; LCD.
        /// </summary>
        internal static string AUDIOLCD {
            get {
                return ResourceManager.GetString("AUDIOLCD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOLFM&gt; FM.
        /// </summary>
        internal static string AUDIOLFM {
            get {
                return ResourceManager.GetString("AUDIOLFM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOLOFF&gt; Выкл.
        /// </summary>
        internal static string AUDIOLOFF {
            get {
                return ResourceManager.GetString("AUDIOLOFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOLSRC6&gt; SRC6.
        /// </summary>
        internal static string AUDIOLSRC6 {
            get {
                return ResourceManager.GetString("AUDIOLSRC6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOLSRC7&gt; SRC7.
        /// </summary>
        internal static string AUDIOLSRC7 {
            get {
                return ResourceManager.GetString("AUDIOLSRC7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOLSRC8&gt; SRC8.
        /// </summary>
        internal static string AUDIOLSRC8 {
            get {
                return ResourceManager.GetString("AUDIOLSRC8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOLTAPE&gt; Лента.
        /// </summary>
        internal static string AUDIOLTAPE {
            get {
                return ResourceManager.GetString("AUDIOLTAPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOLVIDEO&gt; Видео.
        /// </summary>
        internal static string AUDIOLVIDEO {
            get {
                return ResourceManager.GetString("AUDIOLVIDEO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOMUTE&gt; Заглушить.
        /// </summary>
        internal static string AUDIOMUTE {
            get {
                return ResourceManager.GetString("AUDIOMUTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOOFF&gt; Выкл.
        /// </summary>
        internal static string AUDIOOFF {
            get {
                return ResourceManager.GetString("AUDIOOFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOSRC6&gt; SRC6.
        /// </summary>
        internal static string AUDIOSRC6 {
            get {
                return ResourceManager.GetString("AUDIOSRC6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOSRC7&gt; SRC7.
        /// </summary>
        internal static string AUDIOSRC7 {
            get {
                return ResourceManager.GetString("AUDIOSRC7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOSRC8&gt; SRC8.
        /// </summary>
        internal static string AUDIOSRC8 {
            get {
                return ResourceManager.GetString("AUDIOSRC8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOSWITCH&gt; Переключить.
        /// </summary>
        internal static string AUDIOSWITCH {
            get {
                return ResourceManager.GetString("AUDIOSWITCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOTAPE&gt; Лента.
        /// </summary>
        internal static string AUDIOTAPE {
            get {
                return ResourceManager.GetString("AUDIOTAPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOUP&gt; Громкость++.
        /// </summary>
        internal static string AUDIOUP {
            get {
                return ResourceManager.GetString("AUDIOUP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUDIOVIDEO&gt; Видео.
        /// </summary>
        internal static string AUDIOVIDEO {
            get {
                return ResourceManager.GetString("AUDIOVIDEO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;AUTO&gt; Авто.
        /// </summary>
        internal static string AUTO_AUTO {
            get {
                return ResourceManager.GetString("AUTO_AUTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;CONTROL&gt; Управление.
        /// </summary>
        internal static string CONTROL {
            get {
                return ResourceManager.GetString("CONTROL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;CONTROLTIMER&gt; Управление (Таймер).
        /// </summary>
        internal static string CONTROLTIMER {
            get {
                return ResourceManager.GetString("CONTROLTIMER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;COOL&gt; Авто | Холод.
        /// </summary>
        internal static string COOL_AUTO {
            get {
                return ResourceManager.GetString("COOL_AUTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;DAY_NIGHT&gt; День/Ночь.
        /// </summary>
        internal static string DAY_NIGHT {
            get {
                return ResourceManager.GetString("DAY_NIGHT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;DAY_STANDBY&gt; День/Ожидание.
        /// </summary>
        internal static string DAY_STANDBY {
            get {
                return ResourceManager.GetString("DAY_STANDBY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;DEVICE&gt; Прибор.
        /// </summary>
        internal static string DEVICE {
            get {
                return ResourceManager.GetString("DEVICE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;DOWN&gt; Вниз.
        /// </summary>
        internal static string DOWN {
            get {
                return ResourceManager.GetString("DOWN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;DOWN&gt; Авто | Вниз.
        /// </summary>
        internal static string DOWN_DOWN {
            get {
                return ResourceManager.GetString("DOWN_DOWN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;FROST&gt; Пред. | Авто | Мороз.
        /// </summary>
        internal static string FROST_PREV {
            get {
                return ResourceManager.GetString("FROST_PREV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;HEAT&gt; Нагрев.
        /// </summary>
        internal static string HEAT {
            get {
                return ResourceManager.GetString("HEAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;HEAT&gt; Авто | Нагрев.
        /// </summary>
        internal static string HEAT_AUTO {
            get {
                return ResourceManager.GetString("HEAT_AUTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;HIGH&gt; Авто | Высокая.
        /// </summary>
        internal static string HIGH_AUTO {
            get {
                return ResourceManager.GetString("HIGH_AUTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на None Update Audio Unlock Lock Row Ack Log Alarm UpDir DownDir SR_Up SR_Down SwOut8 SwOut16 SwOut32 SwOut1 SwOut2 SwOut4 SwOut128 SwOut64 SwOut256 SwOut512 Confirm Simulate LogPostpon LPost5 LPost10 LPost30 LPost60 LPost120 LPost180 LPostUnlimit AlCycled AlReq Discontinued RangeMax RangeMin SetToMax SetToMin Killed Accept ConfirmedWAccept AcceptByOther MaxSum MinSum MaxAvg MinAvg MaxMax MaxMin MinMax MinMin Killall FltAttrChange AutoUnlock ConfirmDeny StatusChange LogRecovAL Error Recov Connect UploadErr AlBlocked MaxCalc MinCalc ConfirmedByGrp AlarmActivated SimulationActivated Closed ToAlarm Fault Normal SelfRes OutputManual NormalAfterAlarm Gro.
        /// </summary>
        internal static string IDS_AudioSetting {
            get {
                return ResourceManager.GetString("IDS_AudioSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Cond.
        /// </summary>
        internal static string IDS_Cond {
            get {
                return ResourceManager.GetString("IDS_Cond", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;IDS_DimDown&gt; dim--.
        /// </summary>
        internal static string IDS_DimDown {
            get {
                return ResourceManager.GetString("IDS_DimDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Освещение.
        /// </summary>
        internal static string IDS_DimmerFnc {
            get {
                return ResourceManager.GetString("IDS_DimmerFnc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;IDS_DimUp&gt; dim++.
        /// </summary>
        internal static string IDS_DimUp {
            get {
                return ResourceManager.GetString("IDS_DimUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;IDS_DimUpDown&gt; dim++--.
        /// </summary>
        internal static string IDS_DimUpDown {
            get {
                return ResourceManager.GetString("IDS_DimUpDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Томление.
        /// </summary>
        internal static string IDS_FanFnc {
            get {
                return ResourceManager.GetString("IDS_FanFnc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Признак.
        /// </summary>
        internal static string IDS_Flag {
            get {
                return ResourceManager.GetString("IDS_Flag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на gMD.
        /// </summary>
        internal static string IDS_GMD {
            get {
                return ResourceManager.GetString("IDS_GMD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;IDS_Go&gt; Гс.
        /// </summary>
        internal static string IDS_Go {
            get {
                return ResourceManager.GetString("IDS_Go", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Если-то.
        /// </summary>
        internal static string IDS_IfElseFnc {
            get {
                return ResourceManager.GetString("IDS_IfElseFnc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на LCD.
        /// </summary>
        internal static string IDS_LCD {
            get {
                return ResourceManager.GetString("IDS_LCD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на lMD.
        /// </summary>
        internal static string IDS_LMD {
            get {
                return ResourceManager.GetString("IDS_LMD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Движение.
        /// </summary>
        internal static string IDS_Motion {
            get {
                return ResourceManager.GetString("IDS_Motion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Управление жалюзи.
        /// </summary>
        internal static string IDS_MotorFnc {
            get {
                return ResourceManager.GetString("IDS_MotorFnc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Привод.
        /// </summary>
        internal static string IDS_MotorOutp {
            get {
                return ResourceManager.GetString("IDS_MotorOutp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;IDS_MotorUpDown&gt; Вверх-Вниз.
        /// </summary>
        internal static string IDS_MotorUpDown {
            get {
                return ResourceManager.GetString("IDS_MotorUpDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет функции.
        /// </summary>
        internal static string IDS_NoFnc {
            get {
                return ResourceManager.GetString("IDS_NoFnc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обработка.
        /// </summary>
        internal static string IDS_ProcesFnc {
            get {
                return ResourceManager.GetString("IDS_ProcesFnc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Режим.
        /// </summary>
        internal static string IDS_Regime {
            get {
                return ResourceManager.GetString("IDS_Regime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;IDS_Sensor&gt; Датчик.
        /// </summary>
        internal static string IDS_Sensor {
            get {
                return ResourceManager.GetString("IDS_Sensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обслуживание.
        /// </summary>
        internal static string IDS_Service {
            get {
                return ResourceManager.GetString("IDS_Service", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выключатель.
        /// </summary>
        internal static string IDS_SwitchFnc {
            get {
                return ResourceManager.GetString("IDS_SwitchFnc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояние темп..
        /// </summary>
        internal static string IDS_TempState {
            get {
                return ResourceManager.GetString("IDS_TempState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;IDS_Timed&gt; Таймер.
        /// </summary>
        internal static string IDS_Timed {
            get {
                return ResourceManager.GetString("IDS_Timed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на tlM.
        /// </summary>
        internal static string IDS_TLM {
            get {
                return ResourceManager.GetString("IDS_TLM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пик.
        /// </summary>
        internal static string IDS_TpBeep {
            get {
                return ResourceManager.GetString("IDS_TpBeep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дисп..
        /// </summary>
        internal static string IDS_TpDisp {
            get {
                return ResourceManager.GetString("IDS_TpDisp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;IDS_TpKey&gt; Клав..
        /// </summary>
        internal static string IDS_TpKey {
            get {
                return ResourceManager.GetString("IDS_TpKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;IDS_Trans&gt; Запрет.
        /// </summary>
        internal static string IDS_Trans {
            get {
                return ResourceManager.GetString("IDS_Trans", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;LIGHT&gt; Авто | Свет.
        /// </summary>
        internal static string LIGHT {
            get {
                return ResourceManager.GetString("LIGHT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;MED&gt; Авто | Средняя.
        /// </summary>
        internal static string MED_AUTO {
            get {
                return ResourceManager.GetString("MED_AUTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;MOOD&gt; Настроение.
        /// </summary>
        internal static string MOOD {
            get {
                return ResourceManager.GetString("MOOD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;MOTOR&gt; Жалюзи.
        /// </summary>
        internal static string MOTOR {
            get {
                return ResourceManager.GetString("MOTOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;MOTORDIR&gt; Направление.
        /// </summary>
        internal static string MTRDIR {
            get {
                return ResourceManager.GetString("MTRDIR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;MOTORPWR&gt; Питание.
        /// </summary>
        internal static string MTRPWR {
            get {
                return ResourceManager.GetString("MTRPWR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;NONE&gt; Нет.
        /// </summary>
        internal static string NONE {
            get {
                return ResourceManager.GetString("NONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;NONE&gt; Авто | Нет.
        /// </summary>
        internal static string NONE_AUTO {
            get {
                return ResourceManager.GetString("NONE_AUTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;OFF&gt; Выкл.
        /// </summary>
        internal static string OFF {
            get {
                return ResourceManager.GetString("OFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;OFF&gt; Выкл | Выкл.
        /// </summary>
        internal static string OFF_OFF {
            get {
                return ResourceManager.GetString("OFF_OFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;ON&gt; Вкл.
        /// </summary>
        internal static string ON {
            get {
                return ResourceManager.GetString("ON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;ON&gt; Вкл | Далее.
        /// </summary>
        internal static string ON_NEXT {
            get {
                return ResourceManager.GetString("ON_NEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;ON&gt; Вкл | Выкл.
        /// </summary>
        internal static string ON_OFF {
            get {
                return ResourceManager.GetString("ON_OFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на prC.
        /// </summary>
        internal static string PRC_OFF {
            get {
                return ResourceManager.GetString("PRC_OFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;PRESS&gt; Давление | Авто.
        /// </summary>
        internal static string PRESS_AUTO {
            get {
                return ResourceManager.GetString("PRESS_AUTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ПЗ.
        /// </summary>
        internal static string QM {
            get {
                return ResourceManager.GetString("QM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;R_AUTO&gt; Авто.
        /// </summary>
        internal static string R_AUTO {
            get {
                return ResourceManager.GetString("R_AUTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;R_CUSTOM&gt; Свои.
        /// </summary>
        internal static string R_CUSTOM {
            get {
                return ResourceManager.GetString("R_CUSTOM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;R_MANUAL&gt; Вручную.
        /// </summary>
        internal static string R_MANUAL {
            get {
                return ResourceManager.GetString("R_MANUAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;R_SIMULATION&gt; Симуляция.
        /// </summary>
        internal static string R_SIMULATION {
            get {
                return ResourceManager.GetString("R_SIMULATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;R_WEEKEND&gt; Выходной.
        /// </summary>
        internal static string R_WEEKEND {
            get {
                return ResourceManager.GetString("R_WEEKEND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;R_WORKDAY&gt; Рабочий день.
        /// </summary>
        internal static string R_WORKDAY {
            get {
                return ResourceManager.GetString("R_WORKDAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;RESET&gt; Сброс.
        /// </summary>
        internal static string RESET {
            get {
                return ResourceManager.GetString("RESET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;RESET&gt; Сброс | Сброс.
        /// </summary>
        internal static string RESET_RESET {
            get {
                return ResourceManager.GetString("RESET_RESET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;RESETTIMER&gt; Сброс таймера.
        /// </summary>
        internal static string RESETTIMER {
            get {
                return ResourceManager.GetString("RESETTIMER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;SENSOR&gt; День | Выкл.
        /// </summary>
        internal static string SENSOR_DAY_OFF {
            get {
                return ResourceManager.GetString("SENSOR_DAY_OFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;SENSOR&gt; Вниз.
        /// </summary>
        internal static string SENSOR_DOWN {
            get {
                return ResourceManager.GetString("SENSOR_DOWN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;SENSOR&gt; Выкл.
        /// </summary>
        internal static string SENSOR_OFF {
            get {
                return ResourceManager.GetString("SENSOR_OFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;SENSOR&gt; Вверх.
        /// </summary>
        internal static string SENSOR_UP {
            get {
                return ResourceManager.GetString("SENSOR_UP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;SLOW&gt; Авто | Медленная.
        /// </summary>
        internal static string SLOW_AUTO {
            get {
                return ResourceManager.GetString("SLOW_AUTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;STANDBY&gt; Ожидание/Ночь.
        /// </summary>
        internal static string STANDBY_NIGHT {
            get {
                return ResourceManager.GetString("STANDBY_NIGHT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;START_STOP&gt; Start/Stop.
        /// </summary>
        internal static string START_STOP {
            get {
                return ResourceManager.GetString("START_STOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;STOP&gt; Стоп.
        /// </summary>
        internal static string STOP {
            get {
                return ResourceManager.GetString("STOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;TEMP&gt; Авто.
        /// </summary>
        internal static string TEMPAUTO {
            get {
                return ResourceManager.GetString("TEMPAUTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;TEMP&gt; Охлаждать.
        /// </summary>
        internal static string TEMPCOOL {
            get {
                return ResourceManager.GetString("TEMPCOOL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;TEMP&gt; День.
        /// </summary>
        internal static string TEMPDAG {
            get {
                return ResourceManager.GetString("TEMPDAG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;TEMP&gt; День/Ночь.
        /// </summary>
        internal static string TEMPDAYNIGHT {
            get {
                return ResourceManager.GetString("TEMPDAYNIGHT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;TEMP&gt; День/Экономичный.
        /// </summary>
        internal static string TEMPDAYSTANDBY {
            get {
                return ResourceManager.GetString("TEMPDAYSTANDBY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;TEMP&gt; Вниз.
        /// </summary>
        internal static string TEMPDOWN {
            get {
                return ResourceManager.GetString("TEMPDOWN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;TEMP&gt; Мороз.
        /// </summary>
        internal static string TEMPFROST {
            get {
                return ResourceManager.GetString("TEMPFROST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;TEMP&gt; Нагревать.
        /// </summary>
        internal static string TEMPHEAT {
            get {
                return ResourceManager.GetString("TEMPHEAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;TEMP&gt; Ночь.
        /// </summary>
        internal static string TEMPNACHT {
            get {
                return ResourceManager.GetString("TEMPNACHT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;TEMP&gt; Задан. авто.
        /// </summary>
        internal static string TEMPSPAUTO {
            get {
                return ResourceManager.GetString("TEMPSPAUTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;TEMP&gt; Задан. высок.
        /// </summary>
        internal static string TEMPSPHIGH {
            get {
                return ResourceManager.GetString("TEMPSPHIGH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;TEMP&gt; Задан. низк.
        /// </summary>
        internal static string TEMPSPLOW {
            get {
                return ResourceManager.GetString("TEMPSPLOW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;TEMP&gt; Задан. сред.
        /// </summary>
        internal static string TEMPSPMED {
            get {
                return ResourceManager.GetString("TEMPSPMED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;TEMP&gt; Экономичный.
        /// </summary>
        internal static string TEMPSTANDBY {
            get {
                return ResourceManager.GetString("TEMPSTANDBY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;TEMP&gt; Ожидание/Ночь.
        /// </summary>
        internal static string TEMPSTANDBYNIGHT {
            get {
                return ResourceManager.GetString("TEMPSTANDBYNIGHT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;TEMPSP&gt; Вверх.
        /// </summary>
        internal static string TEMPUP {
            get {
                return ResourceManager.GetString("TEMPUP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;TEMP&gt; Окно открыто.
        /// </summary>
        internal static string TEMPWINDOWOPEN {
            get {
                return ResourceManager.GetString("TEMPWINDOWOPEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;TIMES&gt; Время.
        /// </summary>
        internal static string TIMES {
            get {
                return ResourceManager.GetString("TIMES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;UP&gt; Вверх.
        /// </summary>
        internal static string UP {
            get {
                return ResourceManager.GetString("UP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;UP&gt; Авто | Вверх.
        /// </summary>
        internal static string UP_DOWN {
            get {
                return ResourceManager.GetString("UP_DOWN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;WEEND&gt; Авто | Выходной.
        /// </summary>
        internal static string WEND_AUTO {
            get {
                return ResourceManager.GetString("WEND_AUTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;WORK&gt; Авто | Работа.
        /// </summary>
        internal static string WORK_AUTO {
            get {
                return ResourceManager.GetString("WORK_AUTO", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
