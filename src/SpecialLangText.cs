/*
 * Fills one UI Text with a label chosen by the special_name switch string and repeats that every
 * frame. SetText picks a mode: the sound and music modes read a volume key and the Language key
 * from PlayerPrefs, while the character name, character description and battle result modes read
 * id_char and win from the shared MainMenu_manager.instance. Only the stored languages ENG and RUS
 * are recognised. With no Language key the English text is used, and with any other stored value
 * the Text keeps what it showed before. Awake has to run before the character and result modes,
 * since they write through the myText it caches.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Needs a Text component on the same GameObject. Awake caches it into myText, and the sound and
/// music branches fetch it again with GetComponent&lt;Text&gt;(), which returns that same
/// component. Without one, the first write in SetText throws NullReferenceException.
/// </summary>
public class SpecialLangText : MonoBehaviour
{
    /// <summary>
    /// Compared by exact, case-sensitive equality with SStext, SMtext, lenta_charname,
    /// lenta_chardescr and lenta_winfail. The tests are separate ifs, but one string can equal at
    /// most one of these literals, so at most one branch runs. Any other value makes SetText change
    /// nothing.
    /// </summary>
    public string special_name; //на какой текст ссылаюсь

    /// <summary>
    /// English character table indexed by MainMenu_manager.instance.id_char: column 0 is the name
    /// shown on the ribbon and column 1 the one-line description. It has 50 rows, so ids 0 to 49
    /// are valid and any other id throws IndexOutOfRangeException at the lookup. From the fifth row
    /// on, each name ends with a space and each description starts with one, and those spaces are
    /// copied into the Text unchanged.
    /// </summary>
    public static string[,] charlist_eng = new string[,]  { {"Dag Greenhorn", "The new guy"},
                                                            {"Bran Charston", "The perpetual prisoner"},
                                                            {"Yamabushi Shinobi", "Simple ninja"},
                                                            {"Theodore Voiko", "Undisputed"},
                                                            {"Marco Rossi ", " Brutal plumber"},
                                                            {"Dead Sean ", " The brain seeker"},
                                                            {"Rudi Krucker ", " The future is mine"},
                                                            {"Chang Feng ", " Feel the power of the mountains"},
                                                            {"Chuck Norton ", " Club of cutting and whipping"},
                                                            {"Nikki O'Mill ", " Snatcher a diamonds"},
                                                            {"Onime Kuhn ", " Hurricane teenager"},
                                                            {"Aaron Manson ", " Iron Jaws"},
                                                            {"Wing Chun ", " Best kung fu dancer"},
                                                            {"Bruce Hardy ", " Nothing is eternal"},
                                                            {"Sylverster Morell ", " First blood"},
                                                            {"Lin Kui ", " Ice ninja"},
                                                            {"Billy the Eagle ", " Loves everything oval"},
                                                            {"Mark Skyraider ", " Use my force"},
                                                            {"Max Blackstone ", " Experienced warrior"},
                                                            {"Ray Wang ", " Gatherings and rage"},
                                                            {"Wuyson Jhirhees ", " The cruel murderer"},
                                                            {"Randy Inker ", " The green face"},
                                                            {"Greek Leo ", " This is BOOOOX!!!"},
                                                            {"Nikolay Uglov ", " The terrorists win"},
                                                            {"Fry Torment ", " Brought up by leopards"},
                                                            {"Prince Adam ", " The power of red gloves!"},
                                                            {"Eric Endo ", " The explosive fighter"},
                                                            {"Gregor O'Connor ", " Rules are not for him"},
                                                            {"Kendzo Chisashi ", " Scourge of the desert"},
                                                            {"Mr. Barakus ", " Best Bouncer of America"},
                                                            {"Bay Hai ", " Pandaria for pandarins!"},
                                                            {"Boris the Bear ", " Where is my vodka?"},
                                                            {"Gena the Father ", " Do not distract me from the TV!"},
                                                            {"Evand Catfield ", " Take your paws off my ears!"},
                                                            {"Douglas The Worm ", " Greetings from 1994"},
                                                            {"Strong Anon ", " Barbarian in fur panties"},
                                                            {"Rocky Viper ", " Tanks are not a hindrance"},
                                                            {"Stanley Power ", " The rich brass knight"},
                                                            {"Fibion Mertens ", " Who ate my cupcakes?"},
                                                            {"The Nameless ", " Victor's successful experiment"},
                                                            {"Roy Lambert ", " The young god of thunder"},
                                                            {"Gulo Lazquez ", " The beast inside"},
                                                            {"Jack Blackbald ", " Agent 0042"},
                                                            {"Piter Montero ", " The horror in the night"},
                                                            {"Dr Monster ", " Shrek on steroids"},
                                                            {"Fred Bayne ", " Keeper of the night city"},
                                                            {"Bloody Ed ", " Floats in death"},
                                                            {"Iron Boxer ", " Threat to criminals"},
                                                            {"Ringminator 3000 ", " Give me your gloves"},
                                                            {"Swordsman from Poland ", " Move Roach!"}};

    /// <summary>
    /// Russian table read with the same index as charlist_eng, so row i of both must describe the
    /// same character and both must keep 50 rows. Adding a character means adding a row to each at
    /// the same position. Here every name ends with a space and every description starts with one.
    /// </summary>
    public static string[,] charlist_rus = new string[,]  { {"Даг Гринхорн ", " Новичок"},
                                                            {"Бран Чарстон ", " Вечный заключённый"},
                                                            {"Ямабуси Шиноби ", " Очередной ниндзя"},
                                                            {"Теодор Войко ", " Неоспоримый"},
                                                            {"Марко Росси ", " Брутальный сантехник"},
                                                            {"Мертвый Шон ", " Искатель мозгов"},
                                                            {"Руди Крюкер ", " Будущее за мной"},
                                                            {"Чанг Фэн ", " Почувствуй силу гор"},
                                                            {"Чак Нортон ", " Клуб кройки и битья"},
                                                            {"Никки О'Милл ", " Похититель алмазов"},
                                                            {"Ониме Кун ", " Подросток ураган"},
                                                            {"Аарон Мэнсон ", " Железные челюсти"},
                                                            {"Вин Чун ", " Лучший кунг фу танцор"},
                                                            {"Брюс Харди ", " Ничто не вечно"},
                                                            {"Сильвестр Морелл ", " Первая кровь"},
                                                            {"Лин Куэй ", " Ледяной ниндзя"},
                                                            {"Орёл Билли ", " Любит всё овальное"},
                                                            {"Марк Скайрайдер ", " Используй мою силу"},
                                                            {"Макс Блэкстоун ", " Опытный вояка"},
                                                            {"Рэй Ванг ", " Посиделки и ярость"},
                                                            {"Вуйсон Джерхиз ", " Лютый душегуб"},
                                                            {"Рэнди Инкер ", " Зелёное лицо"},
                                                            {"Греческий Лев ", " Это БООООКС!!!"},
                                                            {"Николай Углов ", " The terrorists win"},
                                                            {"Фрай Тормент ", " Воспитан леопардами"},
                                                            {"Принц Адам ", " Властью красных перчаток!"},
                                                            {"Эрик Эндо ", " Взрывной боец"},
                                                            {"Грегор О'Коннор ", " Правила не для него"},
                                                            {"Кендзо Чисаши ", " Бич пустыни"},
                                                            {"Мистер Баракус ", " Лучший вышибала Америки"},
                                                            {"Бэй Хэй ", " Пандария для пандаренов!"},
                                                            {"Медведь Борис ", " Где моя водка?"},
                                                            {"Батя Гена ", " Не загораживай ему Телек!"},
                                                            {"Эванд Кэтфилд ", " Убери свои лапки от моих ушек!"},
                                                            {"Дуглас Червь ", " Привет из 1994"},
                                                            {"Стронг Анон ", " Варвар в меховых трусах"},
                                                            {"Скальный Змей ", " Танки не помеха"},
                                                            {"Стэнли Пауэр ", " Богатенький бронзовый рыцарь"},
                                                            {"Фибион Мёртенс ", " Кто съел мои кексы?"},
                                                            {"Безымянный ", " Удачный эксперимент Виктора"},
                                                            {"Рой Ламберт ", " Молодой бог грома"},
                                                            {"Гуло Ласкес ", " Зверь внутри"},
                                                            {"Джэк Блэкбалд ", " Агент 0042"},
                                                            {"Питер Монтеро ", " Ужас в ночи"},
                                                            {"Доктор Монстр ", " Шрек на стероидах"},
                                                            {"Фрэд Бэйн ", " Хранитель ночного города"},
                                                            {"Кровавый Эдди ", " Плавает в смерти"},
                                                            {"Железный Боксер ", " Гроза преступности"},
                                                            {"Рингминатор 3000 ", " Отдай мне свои перчатки"},
                                                            {"Мечник из Польши ", " Шевелись Плотва!"}};

    /// <summary>
    /// Cached once in Awake and used only by the name, description and result modes.
    /// </summary>
    private Text myText; //объект текста


    /// <summary>
    /// Runs before the first Update, so myText is ready when SetText first reaches a character or
    /// result mode.
    /// </summary>
    private void Awake()
    {
        myText = GetComponent<Text>();
    }

    /// <summary>
    /// Recomputes the label every frame, so a change to the saved volume, the Language key, id_char
    /// or win appears on the next frame with no event or callback. The cost is a few PlayerPrefs
    /// reads per frame for each such label.
    /// </summary>
    private void Update()
    {
        SetText();
    }

    /// <summary>
    /// Public, so other code can refresh the label at once instead of waiting for the next Update;
    /// the outcome is the same either way.
    /// </summary>
    public void SetText() //Задаём специальный текст
    {

        // Sound toggle. A missing SoundVolume key counts as on, the same as a positive value, and
        // zero or a negative value counts as off. Example: SoundVolume 0 with Language RUS shows
        // the Russian off text, while no SoundVolume key and no Language key shows Sound: on.
        if (special_name == "SStext") //настройки
        {
            // The key is checked first because GetInt returns 0 for a missing key, and 0 would
            // fall into the off branch for a player who never set the volume.
            if (PlayerPrefs.HasKey("SoundVolume"))
            {
                // This test and the <= 0 test below are complementary, so exactly one of the two
                // blocks runs for any stored integer.
                if (PlayerPrefs.GetInt("SoundVolume") > 0)
                {
                    // Without a Language key the English label is used. A stored value other than
                    // ENG or RUS matches neither inner test and leaves the Text unchanged.
                    if (PlayerPrefs.HasKey("Language"))
                    {
                        if (PlayerPrefs.GetString("Language") == "ENG")
                        {
                            GetComponent<Text>().text = "Sound: on";
                        }

                        if (PlayerPrefs.GetString("Language") == "RUS")
                        {
                            GetComponent<Text>().text = "Звук: вкл";
                        }
                    }
                    else
                    {
                        GetComponent<Text>().text = "Sound: on";
                    }
                }

                // Covers 0 and negative values; SoundVolume is read again here rather than reused
                // from the test above.
                if (PlayerPrefs.GetInt("SoundVolume") <= 0)
                {
                    if (PlayerPrefs.HasKey("Language"))
                    {
                        // Same language handling as the on branch: English by default, unchanged
                        // for unknown codes.
                        if (PlayerPrefs.GetString("Language") == "ENG")
                        {
                            GetComponent<Text>().text = "Sound: off";
                        }

                        if (PlayerPrefs.GetString("Language") == "RUS")
                        {
                            GetComponent<Text>().text = "Звук: выкл";
                        }
                    }
                    else
                    {
                        GetComponent<Text>().text = "Sound: off";
                    }
                }
            }
            else
            {
                // No SoundVolume saved yet: shown as on, in Russian only when Language is RUS.
                if (PlayerPrefs.HasKey("Language"))
                {
                    if (PlayerPrefs.GetString("Language") == "ENG")
                    {
                        GetComponent<Text>().text = "Sound: on";
                    }

                    if (PlayerPrefs.GetString("Language") == "RUS")
                    {
                        GetComponent<Text>().text = "Звук: вкл";
                    }
                }
                else
                {
                    GetComponent<Text>().text = "Sound: on";
                }
            }
        }

        // Music toggle, built the same way as the sound branch but from MusicVolume: absent or
        // positive shows on, zero or below shows off. Example: MusicVolume -1 with no Language key
        // shows Music: off.
        if (special_name == "SMtext") //Музыка
        {                             //настройки
            // As with sound, HasKey keeps a never-saved volume from reading as GetInt's default 0
            // and showing off.
            if (PlayerPrefs.HasKey("MusicVolume"))
            {
                if (PlayerPrefs.GetInt("MusicVolume") > 0)
                {
                    if (PlayerPrefs.HasKey("Language"))
                    {
                        if (PlayerPrefs.GetString("Language") == "ENG")
                        {
                            GetComponent<Text>().text = "Music: on";
                        }

                        if (PlayerPrefs.GetString("Language") == "RUS")
                        {
                            GetComponent<Text>().text = "Музыка: вкл";
                        }
                    }
                    else
                    {
                        GetComponent<Text>().text = "Music: on";
                    }
                }

                // Complement of the > 0 test above, so one of the two music blocks always runs
                // when the key exists.
                if (PlayerPrefs.GetInt("MusicVolume") <= 0)
                {
                    if (PlayerPrefs.HasKey("Language"))
                    {
                        if (PlayerPrefs.GetString("Language") == "ENG")
                        {
                            GetComponent<Text>().text = "Music: off";
                        }

                        if (PlayerPrefs.GetString("Language") == "RUS")
                        {
                            GetComponent<Text>().text = "Музыка: выкл";
                        }
                    }
                    else
                    {
                        GetComponent<Text>().text = "Music: off";
                    }
                }
            }
            else
            {
                // No MusicVolume saved: on, in the stored language or in English when Language is
                // missing.
                if (PlayerPrefs.HasKey("Language"))
                {
                    if (PlayerPrefs.GetString("Language") == "ENG")
                    {
                        GetComponent<Text>().text = "Music: on";
                    }

                    if (PlayerPrefs.GetString("Language") == "RUS")
                    {
                        GetComponent<Text>().text = "Музыка: вкл";
                    }
                }
                else
                {
                    GetComponent<Text>().text = "Music: on";
                }
            }
        }

        // Character name ribbon: column 0 of the row chosen by MainMenu_manager.instance.id_char,
        // taken from the table of the stored language. Example: id_char 3 with Language RUS shows
        // charlist_rus[3, 0], and with no Language key it shows charlist_eng[3, 0].
        // MainMenu_manager.instance must be assigned, or reading id_char throws
        // NullReferenceException.
        if(special_name == "lenta_charname") //уникальное имя перса
        {
            if (PlayerPrefs.HasKey("Language"))
            {
                if (PlayerPrefs.GetString("Language") == "ENG")
                {
                    // Column index 0 selects the name. The row index is read from the menu manager
                    // each frame, so switching characters there updates this text.
                    myText.text = charlist_eng[MainMenu_manager.instance.id_char, 0];
                }

                if (PlayerPrefs.GetString("Language") == "RUS")
                {
                    myText.text = charlist_rus[MainMenu_manager.instance.id_char, 0];
                }
            }
            else
            {
                // Language never saved: English table, same row.
                myText.text = charlist_eng[MainMenu_manager.instance.id_char, 0];
            }
        }

        // Same row lookup as the name branch, but column 1, the description; the same 0 to 49
        // range for id_char applies.
        if (special_name == "lenta_chardescr") //уникальное описание перса
        {
            if (PlayerPrefs.HasKey("Language"))
            {
                if (PlayerPrefs.GetString("Language") == "ENG")
                {
                    // Column 1 of the English table; for id_char 0 this is the first character's
                    // description.
                    myText.text = charlist_eng[MainMenu_manager.instance.id_char, 1];
                }

                if (PlayerPrefs.GetString("Language") == "RUS")
                {
                    myText.text = charlist_rus[MainMenu_manager.instance.id_char, 1];
                }
            }
            else
            {
                myText.text = charlist_eng[MainMenu_manager.instance.id_char, 1];
            }
        }

        // Battle result word: MainMenu_manager.instance.win selects WIN or FAILURE, or their
        // Russian forms when Language is RUS.
        if (special_name == "lenta_winfail") //победа или поражение
        {
            if (PlayerPrefs.HasKey("Language"))
            {
                if (PlayerPrefs.GetString("Language") == "ENG")
                {
                    // The win and !win tests are complementary, so exactly one result word is
                    // written.
                    if (MainMenu_manager.instance.win)
                    {
                        myText.text = "WIN";
                    }

                    if (!MainMenu_manager.instance.win)
                    {
                        myText.text = "FAILURE";
                    }
                }

                if (PlayerPrefs.GetString("Language") == "RUS")
                {
                    if (MainMenu_manager.instance.win)
                    {
                        myText.text = "ПОБЕДА";
                    }

                    if (!MainMenu_manager.instance.win)
                    {
                        myText.text = "ПОРАЖЕНИЕ";
                    }
                }
            }
            else
            {
                // No Language key: English result words, chosen the same way.
                if (MainMenu_manager.instance.win)
                {
                    myText.text = "WIN";
                }

                if (!MainMenu_manager.instance.win)
                {
                    myText.text = "FAILURE";
                }
            }
        }
    }

}
