// Writes the language pack that Splash loads, src/Resources/gameTexts.bytes, from the table below,
// in the binary format that LanguagePack reads: big-endian counts, the IDs in UTF-8, then each
// language's texts as 16-bit characters.
// Run from the repository root: dotnet run --project tools [output path]
using System.Text;

// Splash's language indexes, in order: each block of the pack is headed by its language's name.
string[] languages = { "English", "Deutsch", "Français", "Italiano", "Español", "Português", "Português (Brasil)", "Türkçe" };

// One row an ID: the ID, then its text in each language above.
string[][] texts =
{
    new[] { "TID_PLAYER_0", "Blue", "Blau", "Bleu", "Blu", "Azul", "Azul", "Azul", "Mavi" },
    new[] { "TID_PLAYER_1", "Red", "Rot", "Rouge", "Rosso", "Rojo", "Vermelho", "Vermelho", "Kırmızı" },
    new[] { "TID_PLAYER_2", "Green", "Grün", "Vert", "Verde", "Verde", "Verde", "Verde", "Yeşil" },
    new[] { "TID_PLAYER_3", "Yellow", "Gelb", "Jaune", "Giallo", "Amarillo", "Amarelo", "Amarelo", "Sarı" },
    new[] { "TID_WINNER1", " wins!", " gewinnt!", " gagne !", " vince!", " gana.", " vence!", " ganha!", " kazandı!" },
    new[] { "TID_WINNER2", " finishes second!", " wird Zweiter!", " finit deuxième !", " arriva secondo!", " queda segundo.", " fica em segundo!", " fica em segundo!", " ikinci oldu!" },
    new[] { "TID_WINNER3", " finishes third!", " wird Dritter!", " finit troisième !", " arriva terzo!", " queda tercero.", " fica em terceiro!", " fica em terceiro!", " üçüncü oldu!" },
    new[] { "TID_WINNER4", " finishes fourth!", " wird Vierter!", " finit quatrième !", " arriva quarto!", " queda cuarto.", " fica em quarto!", " fica em quarto!", " dördüncü oldu!" },
    new[] { "TID_POPUP_0", "Roll a 6 to bring a piece out.", "Würfle eine 6, um eine Figur herauszubringen.", "Faites un 6 pour sortir un pion.", "Tira un 6 per far uscire una pedina.", "Necesitas un 6 para sacar una ficha.", "Precisa de um 6 para tirar uma peça.", "Tire um 6 para soltar uma peça.", "Taş çıkarmak için 6 at." },
    new[] { "TID_POPUP_1", "Roll a 6 to bring a piece out.", "Würfle eine 6, um eine Figur herauszubringen.", "Faites un 6 pour sortir un pion.", "Tira un 6 per far uscire una pedina.", "Necesitas un 6 para sacar una ficha.", "Precisa de um 6 para tirar uma peça.", "Tire um 6 para soltar uma peça.", "Taş çıkarmak için 6 at." },
    new[] { "TID_POPUP_2", "Roll a 6 to bring a piece out.", "Würfle eine 6, um eine Figur herauszubringen.", "Faites un 6 pour sortir un pion.", "Tira un 6 per far uscire una pedina.", "Necesitas un 6 para sacar una ficha.", "Precisa de um 6 para tirar uma peça.", "Tire um 6 para soltar uma peça.", "Taş çıkarmak için 6 at." },
    new[] { "TID_POPUP_3", "Roll a 5 to bring a piece out.", "Würfle eine 5, um eine Figur herauszubringen.", "Faites un 5 pour sortir un pion.", "Tira un 5 per far uscire una pedina.", "Necesitas un 5 para sacar una ficha.", "Precisa de um 5 para tirar uma peça.", "Tire um 5 para soltar uma peça.", "Taş çıkarmak için 5 at." },
    new[] { "TID_POPUP_4", "A 6! You may bring a piece out.", "Eine 6! Du darfst eine Figur herausbringen.", "Un 6 ! Vous pouvez sortir un pion.", "Un 6! Puoi far uscire una pedina.", "¡Un 6! Puedes sacar una ficha.", "Um 6! Pode tirar uma peça.", "Um 6! Você pode soltar uma peça.", "6 geldi! Bir taş çıkarabilirsin." },
    new[] { "TID_POPUP_5", "A 6! You may bring a piece out.", "Eine 6! Du darfst eine Figur herausbringen.", "Un 6 ! Vous pouvez sortir un pion.", "Un 6! Puoi far uscire una pedina.", "¡Un 6! Puedes sacar una ficha.", "Um 6! Pode tirar uma peça.", "Um 6! Você pode soltar uma peça.", "6 geldi! Bir taş çıkarabilirsin." },
    new[] { "TID_POPUP_6", "A 6! Bring a piece out.", "Eine 6! Bring eine Figur heraus.", "Un 6 ! Sortez un pion.", "Un 6! Fai uscire una pedina.", "¡Un 6! Saca una ficha.", "Um 6! Tire uma peça.", "Um 6! Solte uma peça.", "6 geldi! Bir taş çıkar." },
    new[] { "TID_POPUP_7", "A 5! Bring a piece out.", "Eine 5! Bring eine Figur heraus.", "Un 5 ! Sortez un pion.", "Un 5! Fai uscire una pedina.", "¡Un 5! Saca una ficha.", "Um 5! Tire uma peça.", "Um 5! Solte uma peça.", "5 geldi! Bir taş çıkar." },
    new[] { "TID_POPUP_8", "No piece can come out.", "Keine Figur kann heraus.", "Aucun pion ne peut sortir.", "Nessuna pedina può uscire.", "Ninguna ficha puede salir.", "Nenhuma peça pode sair.", "Nenhuma peça pode sair.", "Hiçbir taş çıkamaz." },
    new[] { "TID_POPUP_10", "No moves.", "Kein Zug möglich.", "Aucun coup possible.", "Nessuna mossa.", "Sin movimientos.", "Sem jogadas.", "Sem jogadas.", "Hamle yok." },
    new[] { "TID_POPUP_11", "All pieces are out: a 6 counts as 7.", "Alle Figuren sind draußen: Eine 6 zählt als 7.", "Tous les pions sont sortis : un 6 compte pour 7.", "Tutte le pedine sono fuori: il 6 vale 7.", "Todas las fichas han salido: el 6 cuenta como 7.", "Todas as peças saíram: o 6 vale 7.", "Todas as peças saíram: o 6 vale 7.", "Bütün taşlar dışarıda: 6, 7 sayılır." },
    new[] { "TID_POPUP_12", "A six! Roll again.", "Eine Sechs! Noch einmal würfeln.", "Un six ! Rejouez.", "Un sei! Tira ancora.", "¡Un seis! Tira otra vez.", "Um seis! Jogue outra vez.", "Um seis! Jogue de novo.", "Altı! Tekrar at." },
    new[] { "TID_POPUP_13", "Double six! Roll again.", "Doppelsechs! Noch einmal würfeln.", "Double six ! Rejouez.", "Doppio sei! Tira ancora.", "¡Doble seis! Tira otra vez.", "Duplo seis! Jogue outra vez.", "Seis duplo! Jogue de novo.", "Çift altı! Tekrar at." },
    new[] { "TID_POPUP_16", "Three sixes! The last piece moved goes home.", "Drei Sechsen! Die zuletzt gezogene Figur muss zurück.", "Trois six ! Le dernier pion joué rentre à la maison.", "Tre sei! L'ultima pedina mossa torna a casa.", "¡Tres seises! La última ficha movida vuelve a casa.", "Três seis! A última peça jogada volta para casa.", "Três seis! A última peça movida volta para casa.", "Üç altı! Son oynanan taş eve döner." },
    new[] { "TID_POPUP_17", "Captured!", "Geschlagen!", "Capturé !", "Mangiata!", "¡Comida!", "Capturada!", "Capturada!", "Yakalandı!" },
    new[] { "TID_POPUP_18", "Capture bonus: 20 squares.", "Schlagbonus: 20 Felder.", "Bonus de capture : 20 cases.", "Bonus cattura: 20 caselle.", "Premio por comer: 20 casillas.", "Bónus de captura: 20 casas.", "Bônus de captura: 20 casas.", "Yakalama ödülü: 20 kare." },
    new[] { "TID_POPUP_19", "Blockade!", "Blockade!", "Blocage !", "Blocco!", "¡Barrera!", "Bloqueio!", "Bloqueio!", "Barikat!" },
    new[] { "TID_POPUP_21", "A 6 must open a blockade.", "Eine 6 muss eine Blockade öffnen.", "Un 6 doit ouvrir un blocage.", "Con un 6 si apre un blocco.", "Con un 6 hay que abrir una barrera.", "Um 6 tem de abrir um bloqueio.", "Um 6 tem que abrir um bloqueio.", "6 ile bir barikat açılmalı." },
    new[] { "TID_POPUP_22", "A piece is home!", "Eine Figur ist im Ziel!", "Un pion est arrivé !", "Una pedina è a casa!", "¡Una ficha ha llegado!", "Uma peça chegou!", "Uma peça chegou!", "Bir taş eve vardı!" },
    new[] { "TID_POPUP_23", "Safe square.", "Sicheres Feld.", "Case sûre.", "Casella sicura.", "Casilla segura.", "Casa segura.", "Casa segura.", "Güvenli kare." },
    new[] { "TID_POPUP_24", "Safe square: no capture here.", "Sicheres Feld: Hier wird nicht geschlagen.", "Case sûre : pas de capture ici.", "Casella sicura: qui non si mangia.", "Casilla segura: aquí no se come.", "Casa segura: aqui não se captura.", "Casa segura: aqui ninguém é capturado.", "Güvenli kare: burada yakalama yok." },
    new[] { "TID_POPUP_25", "A piece reached the goal!", "Eine Figur hat das Ziel erreicht!", "Un pion a atteint le but !", "Una pedina è arrivata al traguardo!", "¡Una ficha ha llegado a la meta!", "Uma peça chegou à meta!", "Uma peça chegou ao final!", "Bir taş hedefe ulaştı!" },
    new[] { "TID_POPUP_26", "Goal bonus: 10 squares.", "Zielbonus: 10 Felder.", "Bonus d'arrivée : 10 cases.", "Bonus traguardo: 10 caselle.", "Premio por llegar: 10 casillas.", "Bónus de chegada: 10 casas.", "Bônus de chegada: 10 casas.", "Hedef ödülü: 10 kare." },
    new[] { "TID_POPUP_27", "'s turn", " ist am Zug", " joue", " gioca", " juega", " joga", " joga", " oynuyor" },
    new[] { "TID_POPUP_28", "Capture! Roll again.", "Geschlagen! Noch einmal würfeln.", "Capture ! Rejouez.", "Mangiata! Tira ancora.", "¡Comida! Tira otra vez.", "Captura! Jogue outra vez.", "Captura! Jogue de novo.", "Yakaladın! Tekrar at." },
    new[] { "TID_POPUP_29", "A piece is home! Roll again.", "Eine Figur ist im Ziel! Noch einmal würfeln.", "Un pion est arrivé ! Rejouez.", "Una pedina è a casa! Tira ancora.", "¡Una ficha ha llegado! Tira otra vez.", "Uma peça chegou! Jogue outra vez.", "Uma peça chegou! Jogue de novo.", "Bir taş eve vardı! Tekrar at." },
    new[] { "TID_POPUP_30", "Capture and a piece home! Roll again.", "Geschlagen und eine Figur im Ziel! Noch einmal würfeln.", "Capture et un pion arrivé ! Rejouez.", "Mangiata e una pedina a casa! Tira ancora.", "¡Comida y una ficha en casa! Tira otra vez.", "Captura e uma peça em casa! Jogue outra vez.", "Captura e uma peça em casa! Jogue de novo.", "Yakalama ve eve varan taş! Tekrar at." },
    new[] { "TID_POPUP_31", "A six and a capture! Roll again.", "Eine Sechs und geschlagen! Noch einmal würfeln.", "Un six et une capture ! Rejouez.", "Un sei e una mangiata! Tira ancora.", "¡Un seis y una comida! Tira otra vez.", "Um seis e uma captura! Jogue outra vez.", "Um seis e uma captura! Jogue de novo.", "Altı ve yakalama! Tekrar at." },
    new[] { "TID_POPUP_32", "A six and a piece home! Roll again.", "Eine Sechs und eine Figur im Ziel! Noch einmal würfeln.", "Un six et un pion arrivé ! Rejouez.", "Un sei e una pedina a casa! Tira ancora.", "¡Un seis y una ficha en casa! Tira otra vez.", "Um seis e uma peça em casa! Jogue outra vez.", "Um seis e uma peça em casa! Jogue de novo.", "Altı ve eve varan taş! Tekrar at." },
    new[] { "TID_POPUP_33", "A six, a capture and a piece home! Roll again.", "Eine Sechs, geschlagen und eine Figur im Ziel! Noch einmal würfeln.", "Un six, une capture et un pion arrivé ! Rejouez.", "Un sei, una mangiata e una pedina a casa! Tira ancora.", "¡Un seis, una comida y una ficha en casa! Tira otra vez.", "Um seis, uma captura e uma peça em casa! Jogue outra vez.", "Um seis, uma captura e uma peça em casa! Jogue de novo.", "Altı, yakalama ve eve varan taş! Tekrar at." },
    new[] { "TID_POPUP_34", "Double six and a capture! Roll again.", "Doppelsechs und geschlagen! Noch einmal würfeln.", "Double six et une capture ! Rejouez.", "Doppio sei e una mangiata! Tira ancora.", "¡Doble seis y una comida! Tira otra vez.", "Duplo seis e uma captura! Jogue outra vez.", "Seis duplo e uma captura! Jogue de novo.", "Çift altı ve yakalama! Tekrar at." },
    new[] { "TID_POPUP_35", "Double six and a piece home! Roll again.", "Doppelsechs und eine Figur im Ziel! Noch einmal würfeln.", "Double six et un pion arrivé ! Rejouez.", "Doppio sei e una pedina a casa! Tira ancora.", "¡Doble seis y una ficha en casa! Tira otra vez.", "Duplo seis e uma peça em casa! Jogue outra vez.", "Seis duplo e uma peça em casa! Jogue de novo.", "Çift altı ve eve varan taş! Tekrar at." },
    new[] { "TID_POPUP_36", "Double six, a capture and a piece home! Roll again.", "Doppelsechs, geschlagen und eine Figur im Ziel! Noch einmal würfeln.", "Double six, une capture et un pion arrivé ! Rejouez.", "Doppio sei, una mangiata e una pedina a casa! Tira ancora.", "¡Doble seis, una comida y una ficha en casa! Tira otra vez.", "Duplo seis, uma captura e uma peça em casa! Jogue outra vez.", "Seis duplo, uma captura e uma peça em casa! Jogue de novo.", "Çift altı, yakalama ve eve varan taş! Tekrar at." },
    new[] { "TID_LUDOCLASSIC", "Ludo Classic", "Ludo Klassisch", "Ludo classique", "Ludo classico", "Ludo clásico", "Ludo clássico", "Ludo clássico", "Klasik Ludo" },
    new[] { "TID_LUDOINDIAN", "Ludo Indian", "Ludo Indisch", "Ludo indien", "Ludo indiano", "Ludo indio", "Ludo indiano", "Ludo indiano", "Hint Ludo" },
    new[] { "TID_PARCHEESISPANISH", "Parcheesi Spanish", "Parcheesi Spanisch", "Parcheesi espagnol", "Parcheesi spagnolo", "Parcheesi español", "Parcheesi espanhol", "Parcheesi espanhol", "İspanyol Parcheesi" },
    new[] { "TID_SORRYGERMAN", "Sorry German", "Sorry Deutsch", "Sorry allemand", "Sorry tedesco", "Sorry alemán", "Sorry alemão", "Sorry alemão", "Alman Sorry" },
    new[] { "TID_SETUP_SHORTGAME", "Short game", "Kurzes Spiel", "Partie courte", "Partita breve", "Partida corta", "Jogo curto", "Partida curta", "Kısa oyun" },
    new[] { "TID_SETUP_LONGGAME", "Long game", "Langes Spiel", "Partie longue", "Partita lunga", "Partida larga", "Jogo longo", "Partida longa", "Uzun oyun" },
    new[] { "TID_SETUP_SHORTGAME_TOOLTIP", "The game ends when the first player has every piece home.", "Das Spiel endet, sobald jemand alle Figuren im Ziel hat.", "La partie s'arrête quand un joueur a ramené tous ses pions.", "La partita finisce quando un giocatore ha tutte le pedine a casa.", "La partida acaba cuando un jugador tiene todas sus fichas en casa.", "O jogo acaba quando um jogador tem todas as peças em casa.", "A partida acaba quando um jogador leva todas as peças para casa.", "Oyun, ilk oyuncu bütün taşlarını eve getirince biter." },
    new[] { "TID_SETUP_LONGGAME_TOOLTIP", "The game goes on until every player but one has every piece home.", "Das Spiel geht weiter, bis alle außer einem alle Figuren im Ziel haben.", "La partie continue jusqu'à ce que tous les joueurs sauf un aient fini.", "La partita continua finché tutti i giocatori tranne uno hanno finito.", "La partida sigue hasta que todos menos uno tienen sus fichas en casa.", "O jogo continua até todos menos um terem as peças em casa.", "A partida continua até todos, menos um, levarem as peças para casa.", "Oyun, biri hariç herkes bütün taşlarını eve getirene kadar sürer." },
    new[] { "TID_SETUP_DICE_ONE", "One die", "Ein Würfel", "Un dé", "Un dado", "Un dado", "Um dado", "Um dado", "Tek zar" },
    new[] { "TID_SETUP_DICE_TWO", "Two dice", "Zwei Würfel", "Deux dés", "Due dadi", "Dos dados", "Dois dados", "Dois dados", "İki zar" },
    new[] { "TID_SETUP_DICE_ONE_TOOLTIP", "Roll one die a turn.", "Ein Würfel pro Zug.", "Un dé par tour.", "Un dado a turno.", "Un dado por turno.", "Um dado por jogada.", "Um dado por rodada.", "Her turda tek zar at." },
    new[] { "TID_SETUP_DICE_TWO_TOOLTIP", "Roll two dice a turn and move each on its own.", "Zwei Würfel pro Zug, jeder wird einzeln gezogen.", "Deux dés par tour, chacun joué à part.", "Due dadi a turno, ognuno mosso da solo.", "Dos dados por turno, cada uno por separado.", "Dois dados por jogada, cada um jogado à parte.", "Dois dados por rodada, cada um usado separadamente.", "Her turda iki zar at, her birini ayrı oyna." },
    new[] { "TID_SETUP_CAPTURE_BONUSROLL", "Capture bonus roll", "Extrawurf beim Schlagen", "Relance après capture", "Tiro extra per cattura", "Tirada extra al comer", "Jogada extra ao capturar", "Jogada extra ao capturar", "Yakalamada ek atış" },
    new[] { "TID_SETUP_CAPTURE_BONUSROLL_TOOLTIP", "A capture gives another roll.", "Wer schlägt, würfelt noch einmal.", "Une capture donne un lancer de plus.", "Una cattura dà un altro tiro.", "Comer da otra tirada.", "Uma captura dá outra jogada.", "Capturar dá mais uma jogada.", "Yakalama bir atış daha verir." },
    new[] { "TID_SETUP_FINISH_BONUSROLL", "Finish bonus roll", "Extrawurf im Ziel", "Relance à l'arrivée", "Tiro extra all'arrivo", "Tirada extra al llegar", "Jogada extra ao chegar", "Jogada extra ao chegar", "Varışta ek atış" },
    new[] { "TID_SETUP_FINISH_BONUSROLL_TOOLTIP", "A piece reaching home gives another roll.", "Eine Figur im Ziel gibt einen Extrawurf.", "Un pion arrivé donne un lancer de plus.", "Una pedina che arriva dà un altro tiro.", "Una ficha que llega da otra tirada.", "Uma peça que chega dá outra jogada.", "Uma peça que chega dá mais uma jogada.", "Eve varan taş bir atış daha verir." },
    new[] { "TID_SETUP_CAPTURE_BONUSMOVE", "Capture bonus move", "Bonuszug beim Schlagen", "Avance après capture", "Mossa extra per cattura", "Avance extra al comer", "Avanço extra ao capturar", "Avanço extra ao capturar", "Yakalamada ek hamle" },
    new[] { "TID_SETUP_CAPTURE_BONUSMOVE_TOOLTIP", "A capture lets the capturing piece move 20 more squares.", "Die schlagende Figur zieht 20 Felder weiter.", "Le pion qui capture avance de 20 cases.", "La pedina che cattura avanza di 20 caselle.", "La ficha que come avanza 20 casillas.", "A peça que captura avança 20 casas.", "A peça que captura avança mais 20 casas.", "Yakalayan taş 20 kare daha ilerler." },
    new[] { "TID_SETUP_FINISH_BONUSMOVE", "Finish bonus move", "Bonuszug im Ziel", "Avance à l'arrivée", "Mossa extra all'arrivo", "Avance extra al llegar", "Avanço extra ao chegar", "Avanço extra ao chegar", "Varışta ek hamle" },
    new[] { "TID_SETUP_FINISH_BONUSMOVE_TOOLTIP", "A piece reaching the goal gives a move of 10 squares.", "Eine Figur im Ziel gibt einen Zug von 10 Feldern.", "Un pion arrivé donne une avance de 10 cases.", "Una pedina che arriva dà una mossa di 10 caselle.", "Una ficha que llega da un avance de 10 casillas.", "Uma peça que chega dá um avanço de 10 casas.", "Uma peça que chega dá um avanço de 10 casas.", "Hedefe varan taş 10 karelik hamle verir." },
    new[] { "TID_SETUP_HUMAN", "Human", "Mensch", "Humain", "Umano", "Humano", "Humano", "Humano", "İnsan" },
    new[] { "TID_SETUP_CPU", "Computer", "Computer", "Ordinateur", "Computer", "Ordenador", "Computador", "Computador", "Bilgisayar" },
    new[] { "TID_SETUP_ON", "On", "An", "Oui", "Sì", "Sí", "Sim", "Sim", "Açık" },
    new[] { "TID_SETUP_OFF", "Off", "Aus", "Non", "No", "No", "Não", "Não", "Kapalı" },
    new[] { "TID_TOMENU_TEXT", "Leave the game for the menu?", "Spiel verlassen und zum Menü?", "Quitter la partie pour le menu ?", "Lasciare la partita per il menu?", "¿Salir de la partida al menú?", "Sair do jogo para o menu?", "Sair da partida para o menu?", "Oyundan çıkıp menüye dönülsün mü?" },
    new[] { "TID_RESTART_TEXT", "Start the game again?", "Spiel neu starten?", "Recommencer la partie ?", "Ricominciare la partita?", "¿Empezar de nuevo la partida?", "Recomeçar o jogo?", "Recomeçar a partida?", "Oyun yeniden başlasın mı?" },
    new[] { "TID_EXIT_TEXT", "Quit?", "Beenden?", "Quitter ?", "Uscire?", "¿Salir?", "Sair?", "Sair?", "Çıkılsın mı?" },
    new[] { "TID_LOADING", "Loading...", "Laden...", "Chargement...", "Caricamento...", "Cargando...", "A carregar...", "Carregando...", "Yükleniyor..." },
};

// The first command-line argument, when given, replaces the output path, and any further arguments
// are ignored. The default path is relative, so it lands in src/Resources only when the working
// directory is the repository root. Path.Combine joins the parts with the platform's separator:
// src/Resources/gameTexts.bytes on Linux and src\Resources\gameTexts.bytes on Windows.
string output = args.Length > 0 ? args[0] : Path.Combine("src", "Resources", "gameTexts.bytes");
// The whole pack is built in memory and written to disk in one call at the end. An exception while
// encoding, such as a row with too few columns, therefore leaves any existing pack file unchanged.
// The using declaration disposes the stream when the top-level program finishes.
using var stream = new MemoryStream();

// Writes a 32-bit value as four bytes, most significant first: each shift brings one byte down and
// the cast keeps its low eight bits. For example, 300 (0x12C) is written 00 00 01 2C. The value
// 11, the UTF-8 length of TID_LOADING, is written 00 00 00 0B. Every call in this program passes
// zero, a count or a length.
void Int(int value) => stream.Write(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });

// Writes a string as its length in UTF-16 code units, followed by each unit as two bytes with the
// high byte first. This is big-endian UTF-16 with no byte-order mark. The prefix counts
// characters, not bytes: "Blau" gives 00 00 00 04 and then 8 bytes. A character outside the Basic
// Multilingual Plane would count as two units, because string.Length counts surrogates separately.
void Chars(string s)
{
    // An empty text writes only 00 00 00 00 and no character bytes.
    Int(s.Length);
    foreach (char c in s)
    {
        // c >> 8 keeps the top eight bits of the 16-bit char. For ç (U+00E7) this is 00, and for ş
        // (U+015F) it is 01.
        stream.WriteByte((byte)(c >> 8));
        // The byte cast keeps the bottom eight bits, giving E7 for ç and 5F for ş. The word "Blue"
        // becomes 00 42 00 6C 00 75 00 65.
        stream.WriteByte((byte)c);
    }
}

// The ID section starts with the row count, so a reader knows how many ID entries come before the
// language count. Adding a row raises this count and also adds one text, in the same position, to
// every language block.
Int(texts.Length);
// IDs are written in table order, and the language loop below walks the rows in that same order.
// The n-th text of every language block therefore belongs to the n-th ID. Nothing here checks for
// duplicate IDs, so a repeated ID would simply be written twice.
foreach (string[] row in texts)
{
    // IDs are encoded as UTF-8 bytes, not as 16-bit characters, and the length written is the byte
    // count. For the ASCII IDs in the table, byte and character counts are equal; TID_PLAYER_0,
    // for example, is 12 bytes.
    byte[] bytes = Encoding.UTF8.GetBytes(row[0]);
    // Each ID entry is framed by a zero value before its byte length and another after its bytes.
    // The first entry is therefore 00 00 00 00, 00 00 00 0C, the 12 bytes of TID_PLAYER_0, then 00
    // 00 00 00, making 24 bytes in all.
    Int(0);
    Int(bytes.Length);
    stream.Write(bytes);
    Int(0);
}
// The language count follows the last ID entry and comes from languages.Length. Adding a language
// name therefore also requires one more text column in every row.
Int(languages.Length);
// Language blocks follow the order of the languages array, so block 0 is English and block 1 is
// Deutsch. LanguagePackTests loads indexes 0 and 1 and expects "Loading..." and "Laden...". These
// are the first two text columns of the TID_LOADING row.
for (int language = 0; language < languages.Length; language++)
{
    // Each block is headed by the language's own name in the same 16-bit format as its texts;
    // "Türkçe", for example, writes 00 00 00 06 and then 12 bytes. The texts follow, read as
    // row[language + 1], which skips the ID column, so language 0 reads column 1. A row with fewer
    // than languages.Length + 1 entries throws IndexOutOfRangeException. Identical texts under
    // different IDs are written separately each time.
    Chars(languages[language]);
    foreach (string[] row in texts)
        Chars(row[language + 1]);
    // A zero value closes each language block after its last text.
    Int(0);
}

// Creates the output folder and any missing parents before writing, so a checkout without
// src/Resources still gets the file. An existing folder is left as it is.
Directory.CreateDirectory(Path.GetDirectoryName(output));
// WriteAllBytes creates the file, or replaces an existing one completely with the bytes built
// above.
File.WriteAllBytes(output, stream.ToArray());
// The number reported is the count of ID rows, not of strings; each row contributes one text to
// every language block.
Console.WriteLine($"{texts.Length} texts written to {output}");
