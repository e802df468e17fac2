/*
 * Holds the game's interface text as public static fields that start out in English and that other
 * code reads directly, without needing an instance of the component. SetLocalization takes a
 * language code. When the code equals one of nine codes, it overwrites every field with that
 * language's text in one pass; any other code leaves the fields as they are. Because the fields
 * are shared, mutable and never reset, the text shown is whatever the last matching call wrote,
 * and any value read before a call keeps its earlier wording. WordsSelectLanguage derives the code
 * from the device language and calls SetLocalization in its Start.
 */
using UnityEngine; 
public class Words : MonoBehaviour
{
    /// <summary>
    /// These initial values are the only English text here, because SetLocalization has no branch
    /// that writes English. Once another language has been applied, no call to SetLocalization
    /// brings these strings back.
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
    /// <summary>
    /// level and completed hold two parts of one phrase, and the branches divide it differently: RU
    /// stores "Уровень" and "пройден", while ZH puts a single character in level and the rest in
    /// completed. Editing one of the two for a language means checking the other in the same
    /// branch.
    /// </summary>
    public static string level = "Level";
    public static string completed = "Completed";

    /// <summary>
    /// The five praise strings are separate fields, and each branch gives each of them its own
    /// text.
    /// </summary>
    public static string super = "Super";
    public static string excellent = "Excellent";
    public static string well_done = "Well Done";
    public static string fantastic = "Fantastic";
    public static string master = "Master";

    /// <summary>
    /// These are the three goal texts, one field per goal; the branches phrase them as instructions
    /// to the player.
    /// </summary>
    public static string get_finish = "Get to the Finish";
    public static string beat_record = "Beat the track record";
    public static string collect_all_coins = "Collect all coins";

    /// <summary>
    /// The English finish_time, new_record and tricks_done have no trailing punctuation. Every
    /// translated branch ends finish_time and tricks_done with a colon and new_record with an
    /// exclamation mark, and ZH and JA use the full-width forms. English and translated labels
    /// therefore differ in punctuation as well as in wording.
    /// </summary>
    public static string finish_time = "Finish Time";
    public static string new_record= "New Record";

    public static string tricks_done = "Tricks Done";
    public static string front_flip = "Front Flip";
    public static string back_flip = "Back Flip";

    public static string exit_game = "Exit Game";
    public static string replay = "Play Again";
    public static string next = "Next";

    public static string leave_game = "Leave the Game?";
    public static string yes  = "Yes";
    public static string no  = "No";

    public static string coins = "Coins";

    public static string pause = "Pause";
    public static string game_settings = "Game Settings";

    public static string restore_purchases = "Restore purchases";
    /// <summary>
    /// The field names mix underscores, capitals and camel case, and each name is repeated exactly
    /// in the declarations and in all nine branches. Renaming a field means changing it in ten
    /// places.
    /// </summary>
    public static string No_internet_connection = "No internet connection";
    public static string purchaseFailed = "Purchase failed";

    public static string removeads = "Remove Ads";

    /// <summary>
    /// crash is the last field declared and the last one assigned in every branch. A new string
    /// must be added here and to each of the nine branches, or a language switch will leave the new
    /// field in whatever language last set it.
    /// </summary>
    public static string crash = "Crash";

    /// <summary>
    /// Compares nLocalization against each code with ordinal, case-sensitive string equality, from
    /// top to bottom, and runs the first branch that matches. Codes must be the uppercase
    /// two-letter forms used here, so "de" or "De" match nothing. A null argument compares unequal
    /// to every literal without throwing, and any unmatched value, including "EN", returns without
    /// touching a field. Example: SetLocalization("FR") makes back read "Retour", and a later
    /// SetLocalization("EN") leaves it as "Retour".
    /// </summary>
    public static void SetLocalization ( string nLocalization )
    {
        // The nine tests form one else-if chain, so at most one block runs per call. Each block
        // assigns all 44 fields, which keeps a switch from leaving strings of an earlier language
        // behind.
        if( nLocalization == "ZH" )
        {
            // Devices set to Chinese, Simplified Chinese and Traditional Chinese all reach this
            // branch, because WordsSelectLanguage maps every Chinese value to "ZH".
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
            // Here level holds only a leading character and completed holds the rest of the
            // phrase, unlike the European branches, where level holds the word for level on its
            // own.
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
            new_record= "新的纪录！";
            tricks_done = "特技完成：";
            front_flip = "翻向前";
            back_flip = "翻向后";
            exit_game = "退出";
            replay = "重新";
            next = "下一步";
            leave_game = "离开游戏？";
            yes  = "确定";
            no  = "拒绝";
            coins = "硬币";
            pause = "暂停";
            game_settings = "遊戲設置";
            restore_purchases = "恢复购买";
            No_internet_connection = "没有互联网连接";
            purchaseFailed = "收购失败了";
            removeads = "消除广告";
            crash = "遇险";
        }
        else
        if( nLocalization == "DE" )
        {
            // In DE, start and city get the same text as the English defaults, but they are still
            // assigned, so they change back to these values even if an earlier call chose another
            // language.
            start = "Start";
            options = "Einstellungen";
            music = "Musik";
            sound ="Laute";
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
            new_record= "Neuer Rekord!";
            tricks_done = "Tricks sind erfüllt:";
            front_flip = "Salto";
            back_flip = "Salto zurück";
            exit_game = "Spiel beenden";
            replay = "Wieder Spielen";
            next = "Weiter";
            leave_game = "Das Spiel verlassen?";
            yes  = "Ja";
            no  = "Nein";
            coins = "Münzen";
            pause = "Pause";
            game_settings = "Spieleinstellungen";
            restore_purchases = "Einkäufe wiederherstelllen";
            No_internet_connection = "Keine Internetverbindung";
            purchaseFailed = "Kauf ist fehlgeschlagen";
            removeads = "Werbung beseitigen";
            crash = "Unfall";
        }
        else
        if( nLocalization == "FR" )
        {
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
            yes  = "Oui";
            no  = "Non";
            coins = "Pièces";
            pause = "Pause";
            game_settings = "Paramètres de jeu";
            restore_purchases = "restaurer les achats";
            No_internet_connection = "Aucune connexion à Internet";
            purchaseFailed = "L'achat n'a pas réussi";
            removeads = "Désactiver la pub";
            crash = "Accident";
        }
        else
        if( nLocalization == "IT" )
        {
            start  = "Inizio";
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
            yes  = "Sì";
            no  = "No";
            coins = "Monete";
            pause = "Pausa";
            game_settings = "Impostazioni di gioco";
            restore_purchases = "Ripristina gli acquisti";
            No_internet_connection = "Manca connessione ad Internet";
            purchaseFailed = "Acquisto errato";
            removeads = "Elimina la pubblicità";
            crash = "Incidente";
        }
        else
        if( nLocalization == "PT" )
        {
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
            finish_time =  "Tempo:";
            new_record = "Novo recorde!";
            tricks_done = "Truques usado:";
            front_flip = "Virar a máquina";
            back_flip = "Vire novamente";
            exit_game = "Sair do jogo";
            replay = "Jogar novamente!";
            next = "Próxima";
            leave_game  = "Sair do jogo?";
            yes  = "Sim";
            no  = "Não";
            coins = "Moedas";
            pause = "Pausa";
            game_settings = "Definições dos jogos";
            restore_purchases = "Restaurar as compras";
            No_internet_connection = "Sem conexão à Internet";
            purchaseFailed  = "Compra falhou";
            removeads  = "Eliminar a publicidade";
            crash = "Acidente";
        }
        else
        if( nLocalization == "ES" )
        {
            // ES places the whole phrase for a finished level in level, so the two-part split the
            // other branches use does not apply here.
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
            beat_record ="Bateel récord de la pista";
            collect_all_coins = "Colecciona todas las monedas";
            finish_time = "Tiempo final:";
            new_record = "¡Nuevo récord!";
            tricks_done = "Trucos realizados:";
            front_flip = "Voltereta";
            back_flip = "Voltereta hacia atras";
            exit_game = "Salir";
            replay = "Reiniciar";
            next = "Continuar";
            leave_game  = "¿Salir del juego?";
            yes  = "Sí";
            no  = "No";
            coins = "Monedas";
            pause = "Pausa";
            game_settings = "Configuraciones de juego";
            restore_purchases = "Restaurar las compras";
            No_internet_connection = "Sin conexión a Internet";
            purchaseFailed  = "Compra falló";
            removeads  = "Suprimir la publicidad";
            crash = "Accidente";
        }
        else
        if( nLocalization == "KO" )
        {
            // The KO branch groups its assignments with blank lines in the same order as the
            // declarations at the top, which makes it easy to confirm that each of the 44 fields
            // is set.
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

            restore_purchases = "구입 회복";
            No_internet_connection = "인터넷은 연결되지 않습니다";
            purchaseFailed = "구입 실패";

            removeads = "광고를 제거합니다";

            crash = "사고";
        }
        else
        if( nLocalization == "JA" )
        {
            // JA wraps the three character names in corner brackets that no other branch uses.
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

            restore_purchases = "購入を復元";
            No_internet_connection = "ネットワークに接続していません";
            purchaseFailed = "購入できませんでした";

            removeads = "広告を削除します";

            crash = "事故";
        }
        else
        if( nLocalization == "RU" )
        {
            // RU is the last test. A code that does not match here matches nothing, and the method
            // returns with every field unchanged. "EN", "PL", "TR" and "undefined" from
            // WordsSelectLanguage all take that path.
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
            restore_purchases = "Восстановить покупки";
            No_internet_connection = "Нет подключения к сети интернет";
            purchaseFailed = "Покупка не удалась";
            removeads = "Отключить рекламу";
            crash = "Авария";
        }
    }
}
