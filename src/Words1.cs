/*
 * Holds the game's on-screen texts in public static fields and swaps them all at once to the texts
 * of one language. Awake stores this component as the shared instance and turns the device's
 * system language into a short code such as "DE". A caller then passes SetWords the codes the
 * build supports. The device code is used if it is listed, otherwise the first listed code, and
 * SetLocalization overwrites the text fields for that code. Awake must run before SetWords,
 * because the static entry point reaches the device code through the instance and only logs an
 * error when there is none.
 */
using UnityEngine;

/// <summary>
/// Meant to sit on a scene object: the static text fields can be read from anywhere, but choosing a
/// language needs an instance whose Awake has filled in the device code.
/// </summary>
public class Words1 : MonoBehaviour
{
    public static string Localization = "undefined";
    
    /// <summary>
    /// The initial values are the same English texts that the EN branch assigns, so reading a field
    /// before any language switch gives English.
    /// </summary>
    public static string start = "Start";
    public static string options = "Options";
    public static string music = "Music";
    public static string sound = "Sounds";
    public static string select_character = "Select the Character";
    public static string granny = "Granny";
    public static string biker = "Biker";
    public static string madman = "Madman";
    public static string back = "Back";
    public static string select_location = "Select Location";
    public static string desert = "Desert";
    public static string forest = "Forest";
    public static string city = "City";
    public static string select_track = "Select Track";
    public static string loading = "Loading...";
    public static string level = "Level";
    public static string completed = "Completed";
    public static string super = "Super";
    public static string excellent = "Excellent";
    public static string well_done = "Well Done";
    public static string fantastic = "Fantastic";
    public static string master = "Master";
    public static string get_finish = "Get to the Finish";
    public static string beat_record = "Beat the track record";
    public static string collect_all_coins = "Collect all coins";
    public static string finish_time = "Finish Time";
    public static string new_record = "New Record";
    public static string tricks_done = "Tricks Done";
    public static string front_flip = "Front Flip";
    public static string back_flip = "Back Flip";
    public static string exit_game = "Exit Game";
    public static string replay = "Play Again";
    public static string next = "Next";
    public static string leave_game = "Leave the Game?";
    public static string yes = "Yes";
    public static string no = "No";
    public static string coins = "Coins";
    public static string pause = "Pause";
	public static string game_settings = "Game Settings";
	
    /// <summary>
    /// Set by Awake. If several objects carry this component, SetWords uses the one whose Awake ran
    /// last, since each Awake overwrites this reference.
    /// </summary>
    private static Words1 single;
    /// <summary>
    /// Read from Application.systemLanguage in Awake and used only to derive deviceLocalization.
    /// </summary>
    private SystemLanguage deviceLanguage;
    /// <summary>
    /// Short code derived in Awake, for example "JP" for Japanese. It stays "undefined" until Awake
    /// runs, and also for any system language the converter does not list.
    /// </summary>
    private string deviceLocalization = "undefined";

    /// <summary>
    /// Compares the code with each branch in turn using C#'s case-sensitive ordinal string
    /// equality, so "de" or "DE " match nothing. The matching branch reassigns the text fields in
    /// one pass. A code that no branch matches leaves every field as it was, so the texts from the
    /// last applied language, or the English initial values, stay visible.
    /// </summary>
    public static void SetLocalization(string nLocalization)
    {
        if(nLocalization == "EN")
        {
            // Writes back the English texts, so a caller can return to English after another
            // language has been applied.
            start = "Start";
            options = "Options";
            music = "Music";
            sound = "Sounds";
            select_character = "Select the Character";
            granny = "Granny";
            biker = "Biker";
            madman = "Madman";
            back = "Back";
            select_location = "Select Location";
            desert = "Desert";
            forest = "Forest";
            city = "City";
            select_track = "Select Track";
            loading = "Loading...";
            level = "Level";
            completed = "Completed";
            super = "Super";
            excellent = "Excellent";
            well_done = "Well Done";
            fantastic = "Fantastic";
            master = "Master";
            get_finish = "Get to the Finish";
            beat_record = "Beat the track record";
            collect_all_coins = "Collect all coins";
            finish_time = "Finish Time";
            new_record = "New Record";
            tricks_done = "Tricks Done";
            front_flip = "Front Flip";
            back_flip = "Back Flip";
            exit_game = "Exit Game";
            replay = "Play Again";
            next = "Next";
            leave_game = "Leave the Game?";
            yes = "Yes";
            no = "No";
            coins = "Coins";
            pause = "Pause";
			game_settings = "Game Settings";
        }
        else if(nLocalization == "CN")
        {
            // Reached for "CN", the code the converter returns for all three Chinese system
            // languages. Simplified and traditional devices therefore get these same texts.
            start = "开始";
            options = "设置";
            music = "音乐";
            sound = "声音";
            select_character = "选择人物";
            granny = "老太";
            biker = "骑自行车的人";
            madman = "狂子";
            back = "返回";
            select_location = "选择关卡";
            desert = "沙漠";
            forest = "森林";
            city = "城市";
            select_track = "选择路道";
            loading = "加载中...";
            level = "第";
            completed = "级完成";
            super = "真棒";
            excellent = "优秀";
            well_done = "高超";
            fantastic = "非常好";
            master = "巧妙地";
            get_finish = "要到达终点线";
            beat_record = "要打破路线纪录";
            collect_all_coins = "要收集所有的硬币";
            finish_time = "完成时间：";
            new_record = "新的纪录！";
            tricks_done = "特技完成：";
            front_flip = "翻向前";
            back_flip = "翻向后";
            exit_game = "退出";
            replay = "重新";
            next = "下一步";
            leave_game = "离开游戏？";
            yes = "确定";
            no = "拒绝";
            coins = "硬币";
            pause = "暂停";
			game_settings = "遊戲設置";
        }
        else if(nLocalization == "DE")
        {
            // Here start and city keep the same text as in English, so those two fields look
            // unchanged after switching from English.
            start = "Start";
            options = "Einstellungen";
            music = "Musik";
            sound = "Laute";
            select_character = "Wählen Sie, bitte, die Gestalt";
            granny = "Oma";
            biker = "Beiker";
            madman = "Verrückter";
            back = "Zurück";
            select_location = "Karte wählen";
            desert = "Wüste";
            forest = "Wald";
            city = "City";
            select_track = "Strecke wählen";
            loading = "Einladung...";
            level = "Stufe";
            completed = "ist durch";
            super = "Supper";
            excellent = "Toll";
            well_done = "Großartig";
            fantastic = "Fantastisch";
            master = "Meisterhaft";
            get_finish = "Fahre bis zum Ziel";
            beat_record = "Schlage den Rekord";
            collect_all_coins = "Sammle alle Münzen";
            finish_time = "Die Zeit des Rennens:";
            new_record = "Neuer Rekord!";
            tricks_done = "Tricks sind erfüllt:";
            front_flip = "Salto";
            back_flip = "Salto zurück";
            exit_game = "Spiel beenden";
            replay = "Wieder Spielen";
            next = "Weiter";
            leave_game = "Das Spiel verlassen?";
            yes = "Ja";
            no = "Nein";
            coins = "Münzen";
            pause = "Pause";
			game_settings = "Spieleinstellungen";
        }
        else if(nLocalization == "FR")
        {
            // start keeps the English text "Start" here, while the other fields change.
            start = "Start";
            options = "Paramètres";
            music = "Musique";
            sound = "Sons";
            select_character = "Choisissez un personnage";
            granny = "Mamie";
            biker = "Motard";
            madman = "Dingue";
            back = "Retour";
            select_location = "Choisissez un environnement";
            desert = "Désert";
            forest = "Forêt";
            city = "Ville";
            select_track = "Choisissez un circuit";
            loading = "Chargement en cours...";
            level = "Le niveau";
            completed = "est passé";
            super = "Super";
            excellent = "Magnifique";
            well_done = "Excellent";
            fantastic = "Fantastique";
            master = "Comme un vrai pro!";
            get_finish = "Franchissez la ligne d'arrivée";
            beat_record = "Battez le record du parcours";
            collect_all_coins = "Recueillez toutes les pièces de monnaie";
            finish_time = "Temps d’arrivée:";
            new_record = "Un nouveau record!";
            tricks_done = "Cascades effectuées:";
            front_flip = "Virage en avant";
            back_flip = "Virage en arrière";
            exit_game = "Quitter";
            replay = "Recommencer";
            next = "Suivant";
            leave_game = "Vous voulez quitter le jeu?";
            yes = "Oui";
            no = "Non";
            coins = "Pièces";
            pause = "Pause";
			game_settings = "Paramètres de jeu";
        }
        else if(nLocalization == "IT")
        {
            // super and excellent receive the same string here, so the two fields cannot be told
            // apart by their text under this code.
            start = "Inizio";
            options = "Impostazioni";
            music = "Musica";
            sound = "Suoni";
            select_character = "Seleziona il protagonista";
            granny = "Vecchietta";
            biker = "Ciclista";
            madman = "Matto";
            back = "Indietro";
            select_location = "Seleziona la zona";
            desert = "Deserto";
            forest = "Foresta";
            city = "Città";
            select_track = "Selezionare un tracciato";
            loading = "Carico ...";
            level = "Livello";
            completed = "completato";
            super = "Eccellente!";
            excellent = "Eccellente!";
            well_done = "Ben fatto!";
            fantastic = "Fantastico!";
            master = "Professionista!";
            get_finish = "Arriva al traguardo";
            beat_record = "Segna il nuovo record della pista";
            collect_all_coins = "Raccogliere tutte le monete";
            finish_time = "Tempo:";
            new_record = "Nuovo record!";
            tricks_done = "Trucchi usati:";
            front_flip = "Capovolgere";
            back_flip = "Capovolgere di nuovo";
            exit_game = "Esci dal gioco";
            replay = "Gioca ancora!";
            next = "Prossimo";
            leave_game = "Uscire dal gioco?";
            yes = "Sì";
            no = "No";
            coins = "Monete";
            pause = "Pausa";
			game_settings = "Impostazioni di gioco";
        }
        else if(nLocalization == "PT")
        {
            // As in the IT branch, super and excellent get identical strings here.
            start = "Início";
            options = "Configurações";
            music = "Música";
            sound = "Sons";
            select_character = "Selecione o protagonista";
            granny = "Velha";
            biker = "Ciclista";
            madman = "Louco";
            back = "Voltar";
            select_location = "Selecione a sua área";
            desert = "Deserto";
            forest = "Floresta";
            city = "Cidade";
            select_track = "Selecione um caminho";
            loading = "Carregando ...";
            level = "Nível";
            completed = "completado";
            super = "Excelente!";
            excellent = "Excelente!";
            well_done = "Agradável!";
            fantastic = "Fantástico!";
            master = "Profissional!";
            get_finish = "Chegar à linha de chegada";
            beat_record = "Marcar o novo record";
            collect_all_coins = "Recolha todas as moedas";
            finish_time = "Tempo:";
            new_record = "Novo recorde!";
            tricks_done = "Truques usado:";
            front_flip = "Virar a máquina";
            back_flip = "Vire novamente";
            exit_game = "Sair do jogo";
            replay = "Jogar novamente!";
            next = "Próxima";
            leave_game = "Sair do jogo?";
            yes = "Sim";
            no = "Não";
            coins = "Moedas";
            pause = "Pausa";
			game_settings = "Definições dos jogos";
        }
        else if(nLocalization == "ES")
        {
            // completed is set to an empty string here and level carries the whole phrase, so
            // concatenating level and completed gives only level's text.
            start = "Iniciar";
            options = "Ajustes";
            music = "Música";
            sound = "Sonidos";
            select_character = "Elige el personaje";
            granny = "Abuelita";
            biker = "Motero";
            madman = "Loco";
            back = "Volver";
            select_location = "Elige la ubicación";
            desert = "Desierto";
            forest = "Bosque";
            city = "Ciudad";
            select_track = "Elige la pista";
            loading = "Cargando...";
            level = "Fin del nivel";
            completed = "";
            super = "Súper";
            excellent = "Perfecto";
            well_done = "Magnífico";
            fantastic = "Fantástico";
            master = "Magistralmente";
            get_finish = "Llaga a la meta";
            beat_record = "Bateel récord de la pista";
            collect_all_coins = "Colecciona todas las monedas";
            finish_time = "Tiempo final:";
            new_record = "¡Nuevo récord!";
            tricks_done = "Trucos realizados:";
            front_flip = "Voltereta";
            back_flip = "Voltereta hacia atras";
            exit_game = "Salir";
            replay = "Reiniciar";
            next = "Continuar";
            leave_game = "¿Salir del juego?";
            yes = "Sí";
            no = "No";
            coins = "Monedas";
            pause = "Pausa";
			game_settings = "Configuraciones de juego";
        }
        else if(nLocalization == "KR")
        {
            // Matched by "KR", which is also what the converter returns for Korean. A Korean
            // device can reach this branch only when "KR" is in the supported list.
            start = "시작";
            options = "설정";
            music = "음악";
            sound = "사운드";
            select_character = "캐릭터를 선택하세요";
            granny = "할머니";
            biker = "바이커";
            madman = "미치광이";
            back = "돌아가기";
            select_location = "위치를 선택하세요";
            desert = "사막";
            forest = "숲";
            city = "도시";
            select_track = "트랙을 선택하세요";
            loading = "로드 중";
            level = "레벨";
            completed = "완료되었다";
            super = "최고입니다";
            excellent = "우수합니다";
            well_done = "잘 했습니다";
            fantastic = "훌륭합니다";
            master = "마스터입니다";
            get_finish = "결승점에 도착하세요";
            beat_record = "트랙 기록을 깨세요";
            collect_all_coins = "모든 동전을 수집하세요";
            finish_time = "결승 시간:";
            new_record = "새로운 기록이다!";
            tricks_done = "부린 묘기:";
            front_flip = "앞쪽 전복";
            back_flip = "뒤쪽 전복";
            exit_game = "게임 종료";
            replay = "재시작";
            next = "다음";
            leave_game = "게임을 종료하시겠습니다?";
            yes = "확인";
            no = "취소";
            coins = "동전";
            pause = "중지";
			game_settings = "게임 설정";
        }
        else if(nLocalization == "JP")
        {
            // Matched by "JP", the converter's code for Japanese.
            start = "スタート";
            options = "設定";
            music = "音楽";
            sound = "サウンド";
            select_character = "キャラクターの選択";
            granny = "「ばあちゃん」";
            biker = "「バイカー」";
            madman = "「サイコ」";
            back = "戻り";
            select_location = "ロケーションの選択";
            desert = "砂漠";
            forest = "森";
            city = "シティ";
            select_track = "トラックの選択";
            loading = "ロード中。。。";
            level = "レベル";
            completed = "ができた！";
            super = "スーパー！";
            excellent = "最高！";
            well_done = "素敵だね！";
            fantastic = "すごい！";
            master = "うまいな！";
            get_finish = "最後までやり抜いてみよう！";
            beat_record = "レコードを破ろう！";
            collect_all_coins = "全てのコインを集めろう！";
            finish_time = "終りの時間：";
            new_record = "新レコード！";
            tricks_done = "スタントの数：";
            front_flip = "前の転覆";
            back_flip = "後ろの転覆";
            exit_game = "終了";
            replay = "再";
            next = "次に";
            leave_game = "終了してもよろしいですか？";
            yes = "イェース";
            no = "ノー";
            coins = "コイン";
            pause = "一時停止";
			game_settings = "ゲーム設定";
        }
        else if(nLocalization == "RU")
		{
			// Matched by "RU", the converter's code for Russian.
			start = "Старт";
			options = "Настройки";
			music = "Музыка";
			sound = "Звуки";
			select_character = "Выберите персонажа";
			granny = "Бабуля";
			biker = "Байкер";
			madman = "Псих";
			back = "Назад";
			select_location = "Выберите локацию";
			desert = "Пустыня";
			forest = "Лес";
			city = "Город";
			select_track = "Выберите трассу";
			loading = "Загрузка...";
			level = "Уровень";
			completed = "пройден";
			super = "Супер";
			excellent = "Отлично";
			well_done = "Великолепно";
			fantastic = "Фантастика";
			master = "Мастерски";
			get_finish = "Доедь до финиша";
			beat_record = "Побей рекорд трассы";
			collect_all_coins = "Собери все монеты";
			finish_time = "Время финиша:";
			new_record = "Новый рекорд!";
			tricks_done = "Трюков выполнено:";
			front_flip = "Переворот вперед";
			back_flip = "Переворот назад";
			exit_game = "Выйти";
			replay = "Заново";
			next = "Далее";
			leave_game = "Покинуть игру?";
			yes = "Да";
			no = "Нет";
			coins = "Монет";
			pause = "Пауза";
			game_settings = "Параметры игры";
        }else if(nLocalization == "PL")
        {

        }
    }

    /// <summary>
    /// Unity calls this when the object is loaded, before any Start. It only records the device
    /// language and does not apply it, so the texts stay as they are until SetWords is called.
    /// </summary>
    void Awake()
    {
        // Must happen before any SetWords call. Until then single is null and SetWords only logs
        // an error.
        single = this;
        deviceLanguage = Application.systemLanguage;
        deviceLocalization = ConvertToLocalizationFronLanguage(deviceLanguage);
    }

    /// <summary>
    /// Static entry point that picks the language through the shared instance, because the device
    /// code is an instance field. For example, a French device with {"EN","FR"} selects "FR". A
    /// Thai device with the same list gets "TH", finds no match and falls back to "EN". A null
    /// array throws NullReferenceException inside the foreach in BuildSupportLocalization.
    /// </summary>
    public static void SetWords(string[] supportedLanguage)
    {
        if (single == null)
        {
            // Logs and returns without changing any text, so the fields keep their current values.
            Debug.LogError("Add a script \"Words.cs\" in start scene!");
        }
        else
        {
            single._SetWords(supportedLanguage);
        }
    }

    private void _SetWords(string[] supportedLanguage)
    {
        // The device code wins only when the caller lists it exactly; the order of the list
        // matters only for the fallback.
        if(BuildSupportLocalization(deviceLocalization, supportedLanguage))
        {
            SetLocalization(deviceLocalization);
        }
        else
        {
            // Falls back to the first listed code. An empty array leaves all texts unchanged. An
            // "undefined" device code never matches unless the caller literally lists that string.
            if(supportedLanguage.Length>0) SetLocalization(supportedLanguage[0]);
        }
    }

    /// <summary>
    /// Linear membership test: returns true at the first entry equal to nLocalization, and false
    /// when none matches or the array is empty.
    /// </summary>
    private bool BuildSupportLocalization(string nLocalization, string[] nSupportedLocalization)
    {
        foreach (var sl in nSupportedLocalization)
        {
            if(nLocalization == sl)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Maps Unity's SystemLanguage to the codes SetLocalization compares against. Any language not
    /// listed here, including SystemLanguage.Unknown, gives "undefined", which no branch matches.
    /// </summary>
    private string ConvertToLocalizationFronLanguage(SystemLanguage sLanguage)
    {
        switch(sLanguage)
        {
            case SystemLanguage.English: return "EN";
            case SystemLanguage.German: return "DE";
            case SystemLanguage.Italian: return "IT";
            case SystemLanguage.Spanish: return "ES";
            case SystemLanguage.Portuguese: return "PT";
            case SystemLanguage.Polish: return "PL";
            case SystemLanguage.French: return "FR";
            // All three Chinese values share one code, so they cannot receive different texts.
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional: return "CN";
            case SystemLanguage.Japanese: return "JP";
            case SystemLanguage.Russian: return "RU";
            case SystemLanguage.Korean: return "KR";
            case SystemLanguage.Turkish: return "TR";
            case SystemLanguage.Thai: return "TH";
            default: return "undefined";
        }
    }
}
