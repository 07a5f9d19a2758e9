/*
 * Holds per-region lists of display nicknames and flag sprites in an asset, and hands out random
 * picks from them. Parse fills the nick lists of the first five regions from literal arrays. The
 * flag sprites come only from the serialized asset data. GetRandomNick and GetRandomString read
 * whatever regions holds at call time, so calling Parse first replaces any inspector-edited nicks
 * in those five regions.
 */
using UnityEngine;

/// <summary>
/// Lets an instance be created as an asset from the editor's Create menu under the given path. The
/// random getters then work on that asset's data.
/// </summary>
[CreateAssetMenu(menuName = "NickNames/Nicks")]
public class PvpNicks : ScriptableObject {
    /// <summary>
    /// Each entry pairs a nick list with flag sprites. Parse indexes entries 0 to 4, so it throws
    /// IndexOutOfRangeException if there are fewer than five. It leaves any entries from index 5
    /// onward as they were, and the getters can still pick those.
    /// </summary>
    public RegionNicks[] regions;

    /// <summary>
    /// Assigns a fresh array to each region instead of editing in place, so a reference held to an
    /// old nicks array keeps its old contents.
    /// </summary>
    public void Parse() {
        // The first region's names, copied into regions[0].nicks in the same order.
        var nicks = new string[] { "DrinkVODKA", "TaHkucT_B_Ke5ke", "Le_Mon", "GloBal-BaNaN", "Т@пOk_Бобр@", "4.У.В.@.К@", "npo100_PACTAMAH", "D_O_M_I_N_A_T_O_R", "КоКоС_ТеБе_В_НоС", "ForeVeR_In_yoUr_drEaMs", "BezNika", "**StaLkeR**", "TeamHead$hot", "FrostKisa", "..::[>Zloy-Heat-Shot<]::..", "MaJIeHbkuu", "Pro100", "The_VapER_OT_BOGA", "Pru3paK", "K@r(i)n@", "Lol_aim_Ban", "Dirol$mQ", "KaJIu6pu", "XuTpblu_KaK_JluCa", "НурегХXXL", "Bonifacy", "KyKyPy3a", "adios_babulya", "VaTMaN", "$MisS_KaPriZzz&", "TBo9 cMepTb", "D@N!La", "pr!zrak?!", "hotelkin", "Р1ау_Ski11", "BeCeJIyH4uK", "Pslх666", "DoTER*_*228_Pro", "TheMaxLP", "Yeb@shu_v_k@shu", "Be3yH4uk", "BJIacTeJIuH", "Ama30Hk@", "[TBOY N@R]{оти]{]", "Kharkov#", "4ypa-4yps", "The(Best)olo4b", "KoTuK_B_KoCMoCe", "Mr.klubni4k@", "NagIBATOR_v_shleme", "Nezameten", "S_U_P_E_R_N_E_O_N", "С_т_А_л_К_е_Р", "GooD^FraG))", "_MaRiXyAnA_", "[M9CO]-B_HOCKE", "BkoHTpe", "Mam_ya_Na{MiDy}", "CrazyTapok", "OnAsНыЙ_TroLL", "DEAD-_-Е_Y_E", "JIuMoH4eG", "Mr.Negotive", "AXE3ffect", "F4nt4st", "KyIIиdoN4иК-0-0-", "LLlaKaL", "xaTAbu4", "ЛblсоКоHb", "OJleHb_Ha_paKe", "MACTEP_JEKA", "Pozetiv4ik", "Dj.HaOs", "Zai4ik", "4uD@4oK", "MUCTEP_3OM6U", "The_6aHaH4uK", "Sergey768", "Sosok-Admina", "Pro100CkiLL", "One_Shot_pro", "F@RToviy", "kamikadze", "100pudoff", "Sardelka_Spravedlivosty", "Mazaf@cker", "The_wing_of_life", "$тЕрВ0Чк@", "Bentley228", "KoT_БоPuS", "StR@h", "destrOFFik", "CuCe4Ka_5kg", "Oriflame_v_tanke", "NOOB_V_NOSKAX", "NaGiBatoR3000", "B@mBy4A", "-Durak-", "Tractor", "ХeT_SHОТ_ОТ_BABKI", "Kacnuuckuu_moHcTp", "CbIpOCTb_oT_HoCkA", "POBEDITEL_PO_ZHIZNI", "lager", "Harry_Shprotter", "P@FF0S", "Skeletik", "GlAzA_zVeTa_NeBa", "Sliper777", "XopoLLluU_MaJlb4uK", "i№kvizitOR#", ")-IIIaJIyH-(", "Vova2003", "M@$ter.Bit", "Mr.Per4ik", "Mr.Freeman", "MicRoBooM", "[N@GR@NI]", "kN0Po4k@", "Uasya_tu_kYdA", "$.c.o.R.p.!.O.N", "teQiLkAAA", "V@mpir(=)", "$0l0m0n", "CoBa_B_KedaX", "The_Best_Oloch" };
        // Sized from the literal so the copy has exactly one slot per entry.
        regions[0].nicks = new string[nicks.Length];
        // Trim removes only leading and trailing whitespace, so inner spaces and symbols stay as
        // written.
        for (int i = 0; i < nicks.Length; i++)
            regions[0].nicks[i] = nicks[i].Trim();

        // Region 1 follows the same steps as region 0: a literal list, a fresh array of equal
        // length, and a trimmed copy.
        var nicks2 = new string[] { "MonAmour", "ZerO000", "Mr_Golem", "IcePower", "Zeus444", "Amigo_KinG", "KekOfMeister", "SpeedY*", "alt.end", "SparcO", "Teen_SpiriT", "Patrick", "ForLyx", "dark_angel", "ice_cream", "Resursator", "DeMpDeeZ", "Taro-Simple", "Diamond", "APEX", "A_Happy_[P]laye[r]", "SnipeR", "Nevrox", "Anarant", "IntoSpace", "Youdontknowwhoiam", "Akiba", "($)DaD($)", "Dilleron", "LiNdA", "LaMbaDa", "<<<FRIEND>>>", "Ku#R#wa", "Pharaon", "iJseven", "Ezios", "SLiseR", "mr.Zer0", "Zorb22", "KiberTron", "TheCrazyVolf", "wolf4boy", "Magic_qwerty", "AvaTor", "Black_Wolf", "F0rest", "Defense_of_the$$$", "zZ(0)Rd", "BENNY(H)", "Doberman", "B@BY", "FaKe##Fe@Ri", "Evoluciya", "Dont!be!a!hero!", "SuperMetal", "ZHeidaro", "(MeGa)(Deagle)", "Klod", "JanPol", "Adolphino", "Donjke33", "Ace_Rose", "drik49", "Alex88001", "Marv1n", "FromZoo", "GONZO", "MainMan1", "Jesus", "Klaus2002", "finklousen", "MrBread", "Anhelica", "Lymu", "Anikevich", "Dakidlos", "R@mmstein", "ZikZak", "B_R_O_L_Y_K", "Luxurious", "Igores", "ALIMARDON", "NightDarkness", "Aie&zeon", "Tyc(o^o)n", "Fon(de)la_more", "MrJustKraft", "MissTitan", "Fezil", "AP0L0N", "Mr.MarkDiamond", "-=MikiTankus=-", "Сherry_ZzAbA-_-", "Palladium", "SkyDe@D", "ZzZ_Ninja_ZzZ", "Lorex", "Adel34", "Bella", "Elite_1596", "Firefly", "ens0nik", "soul13", "k0rv1n", "x_Evil_x", "Dustup", "Aquaelia", "Archer", "MegaCraTex", "ZonG12", "Rockraven", "Bambina", "Kirito65", "Malune", "FeLix88", "Glamorous", "Separalya", "Osvald", "0l@ff", "Gunnar", "Magni", "Snorri", "Ulv(fric)", "Helm(withHorns)", "#Frost#", "^RagnaR^" };
        regions[1].nicks = new string[nicks2.Length];
        for (int i = 0; i < nicks2.Length; i++)
            regions[1].nicks[i] = nicks2[i].Trim();

        // Region 2, built the same way.
        var nicks3 = new string[] { "Child_of_wisdom", "I_LoVe_KiLL", "-=S.E.N.A.T.O.R=-", "Puppy", "Nameless", "Howfaralice", "DragonX", "GrandVageron", "crazy_minder", "N0len", "ReDs1gNaL", "F1ash", "Baby", "yellow", "LuckyCat", "Bumblebee", "LinKolN", "Bambi", "Getto_Guy", "Wi-Fi-K1200R", "MoRGaN", "Remsi", "d[oo]dLeZzzz", "Mr.GameFun", "[=[freak]=]", "SkyWalker", "WarQ", "KilLeRRcooL", "HuNtEr", "Mr_Dok", "Dog97", "Mr_Boom", "LightStrike", "Kwonch", "I^am^Iron", "Lords_from_Eldor", "little", "Bloodblade", "VeN()M", "Mairon", "SloWBanG", "Mr.Vanish", "Maroon123", "Racoon33", "Mr.Snowman", "Mr.Twix", "DTrump88", "Mr.Mellon", "Inside", "Dizzy", "Rennix", "Sma1L", "(Cr1stal)", "ksoft", "Winjoker", "Mr_R.I.P", "InfiNitI", "NoHope", "DuKe", "weltkind", "FrostBall", "-=Kapa=-", "TheKittenShow", "Griefer", "Teddy", "Blood_warrior", "Kronos", "Weddy", "Drake", "Maclare", "MrThomas", ":AnGeL:", "HoundRogerson", "@!Bananaz!@", "Bunny", "Applejack", "MrRubix", "PACMAN", "F@st(e)rTL", "Matthew", "Enigma", "Bаunty", "4honor", "Shelton", "Basil89", "S.H.I.E.L.D", "KroFly", "NyanCat", "SUPER$BRO", "Banana_kent", "Sunshine", "Hoollywood", "Newman2018", "GreeM", "MaXweLL", "FallenAngel", "Batmen", "DragonStar", "Cherry_Lips", "AdeoN", "jeff343", "Black_Cold", "Fucking.Ba[nn]Y", "APE007", "Mustik962", "#NightEagle#", "Stoned", "Highcone", "4whiteKing", "Nysson", "fR1ght0uS", "Sternsong", "Bladecaster", "Darkterror", "Smallbear15", "Algrinus", "АхХхA", "Fazer", "Cowboy", "LaRDeN", "$Dark_Soul$", "Face_of_death", "LOKO", "Niget", "SKORPION$", "Dream69" };
        regions[2].nicks = new string[nicks3.Length];
        for (int i = 0; i < nicks3.Length; i++)
            regions[2].nicks[i] = nicks3[i].Trim();

        // Region 3, built the same way.
        var nicks4 = new string[] { "TidaRida", "EGI", "Aisha", "Deven", "Prakash", "Gorda18", "Ashwani", "Rishi", "Anil", "Rohan21", "Sonu", "Vikrant11", "Vishal", "Anjali", "Jibon", "Shivani42", "Ruchi", "Shah", "Phandajvi55", "L_A_R_o_N", "Beleps", "ZnB", "Dharma", "Azhabah", "Maya", "Fendosh", "illic", "BALUPUM", "Fotosh45", "YaRoon", "Jhemorulsh", "ahmad", "EshbinHalif", "Batistahfa", "LuckySun", "HaRnA_ElbF_WWE", "AZEH", "kwazzi", "JYAGHONA", "VHABRUHM", "vazah97", "Bakha", "Huuuum", "Khut", "Khan32", "Chuhulin17", "Ishtar", "Srhuut", "Gandi", "Haspar", "Nirdana", "Umlsa", "Alsalhala", "Thetaghma", "Shanna", "Zeydra", "Santina", "Sarmontazara", "Atualjta", "Ljarra", "Anvelj35", "Sertoreetayra", "Dhofym", "Buzadwyn", "Mhaniuhs", "Bhandisid", "Habbib06", "Chonjughar", "Yggbandis", "Saithinaya", "Mirathis", "Opidi", "Thuppi67", "Berkhan", "Mjadeohn", "KritikolMitot", "st[1]mx", "RheXt77", "Drapta", "DachCarp", "Jha-Jha", "Brahmint", "Firoheza", "Humbayt", "Estacanda", "Parapuhta", "Apoheruk", "Dromo", "Dherant", "Herma", "Udush", "Ubivail", "Khobas", "Ciahnna", "Tuthan", "Hapokalpa", "Moshonkhel", "Thebenyndo", "Mictik", "Balidindi", "BARXAS", "%Toncon%", "PHarakoHN", "R@MZE$$", "Medeko", "Numnums", "Gabby", "Mixo", "Puku45", "HODA86", "175sm55kg19sm", "Ray_of_a_Sun", "Rabbit_wolf", "TauRus", "RedFyru", "DragonHunter", "BEHOLI", "01001BOT10010", "Pr@n@v", "N@m@$t3", "Dr.Albanjari", "Svagatam25", "Avashya", "Dakghar", "!ntazar", "Usse_Kahna" };
        regions[3].nicks = new string[nicks4.Length];
        for (int i = 0; i < nicks4.Length; i++)
            regions[3].nicks[i] = nicks4[i].Trim();

        // Region 4, built the same way; this is the last index Parse touches.
        var nicks5 = new string[] { "SinRin", "Ichigo", "itzOzzi", "Nar-dur", "bantox", "LoL99", "Vahagn", "Shuzimu", "TomTom214", "JekiChan34", "uWong", "Foozoo", "ChenB52", "Mau-Mau", "9000DmG", "Akirisu", "Xagok", "Assx", "GoldenBoy", "Aska", "Himoshinira", "Shinima", "Kakashi77", "kike", "lusoOon", "(-_(-_(-_-)_-)_-)", "VaHaDi", "WOOGY", "HyBoyS", "kssenniaaaEaTJ", "Yukko", "Kukuro", "Mononoke", "oO=Cobi=Oo", "(\\/)(^_^)(\\/)", "T2KM_BLR5", "ZeusCh", "n1k3", "Banksi", "Suski", "ASIMU", "Put(in)", "Do-Mi-Chung", "JOCO", "OniYashi", "Shiczczo", "p!4!", "Herpo", "Batori", "Hugira", "Mirassi", "Haruka", "Migiru", "Rei689", "Kenin", "Bunadar", "NanNniy", "Fohuginn", "KelegarShi", "Shinobi", "Sharpfang", "Sabor", "ChiMalune", "Yggzius", "Oki-Doki99", "LeeSeen", "Ana-Ayarn", "Saikus", "Boruto", "Naruto777", "-=AlphA=-", "Poku33", "Hideki", "Kodzima", "Pico44", "Cyrik00", "Maru", "NikaNoya", "Chibi", "Yodo", "Ghibli", "Xixo28", "Justsaiyan", "horo", "blitzChung", "XiaoTs", "Kribo", "Seiko", "Casio", "Petsky", "Faeli", "Taipchu", "Lexxx", "Kayo", "Feichung", "Hachikai", "Yadudo", "Yumamoto", "Ungussa", "Udzi", "YaneBusi", "Minamoto", "Erimoto", "Kuge", "Totukava", "Itiro", "Goro", "Siro", "Kadzu", "Ken-dzo", "Dho-nyandi", "Benjiro", "Arata", "Fujita", "Fudo", "Daichi", "Daiki", "Daisuke", "Hachiro", "Mashiro", "Osamu", "Shima", "-=Susumi=-", "Yuki", "Yuudai", "Takumi" };
        regions[4].nicks = new string[nicks5.Length];
        for (int i = 0; i < nicks5.Length; i++)
            regions[4].nicks[i] = nicks5[i].Trim();
    }

    /// <summary>
    /// Picks a region with equal chance, then draws a nick and a flag independently within it. The
    /// flag thus always comes from the nick's region, but any nick can pair with any of that
    /// region's flags. Because the region is chosen first, nicks in smaller regions have higher
    /// odds. With two regions of 100 and 50 nicks, each nick in the second has a 1/100 chance,
    /// against 1/200 in the first.
    /// </summary>
    public NickResult GetRandomNick() {
        var n = new NickResult();
        // Unity's integer Random.Range excludes the upper bound, so i runs from 0 to
        // regions.Length - 1. With an empty regions array it returns 0, and regions[0] throws.
        var i = Random.Range(0, regions.Length);
        n.nick = regions[i].nicks[Random.Range(0, regions[i].nicks.Length)];
        // If a region's flags array is empty, Random.Range(0, 0) returns 0 and this index throws,
        // even though the nick was already chosen. The asset therefore needs flags for every
        // region this method can pick.
        n.flag = regions[i].flags[Random.Range(0, regions[i].flags.Length)];
        // NickResult is a struct, so the caller receives its own copy.
        return n;
    }

    /// <summary>
    /// Uses the same region-then-nick draw as GetRandomNick but never reads flags, so regions
    /// without flags work here. An empty nicks array still throws the same way.
    /// </summary>
    public string GetRandomString() {
        var i = Random.Range(0, regions.Length);
        return regions[i].nicks[Random.Range(0, regions[i].nicks.Length)];
    }

    /// <summary>
    /// Serializable so Unity shows the regions array in the inspector and saves it with the asset.
    /// </summary>
    [System.Serializable]
    public struct RegionNicks {
        public string region;
        /// <summary>
        /// Replaced by Parse for regions 0 to 4.
        /// </summary>
        public string[] nicks;
        /// <summary>
        /// Indexed by GetRandomNick; Parse leaves it unchanged.
        /// </summary>
        public Sprite[] flags;
    }

    /// <summary>
    /// Not marked Serializable, so it serves as a plain return value and is not saved by Unity.
    /// </summary>
    public struct NickResult {
        public string nick;
        public Sprite flag;
    }
}
