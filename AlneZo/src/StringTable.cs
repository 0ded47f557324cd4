using System;
using System.Collections.Generic;

class StringTable
{
	private static uint seed = 0u;

	private static Dictionary<int, string> cache = null;

	private static Random random = null;

	internal static string String000;

	internal static string String001;

	internal static string String002;

	internal static string String003;

	internal static string String004;

	internal static string String005;

	internal static string String006;

	internal static string String007;

	internal static string String008;

	internal static string String009;

	internal static string String010;

	internal static string String011;

	internal static string String012;

	internal static string String013;

	internal static string String014;

	internal static string String015;

	internal static string String016;

	internal static string String017;

	internal static string String018;

	internal static string String019;

	internal static string String020;

	internal static string String021;

	internal static string String022;

	internal static string String023;

	internal static string String024;

	internal static string String025;

	internal static string String026;

	internal static string String027;

	internal static string String028;

	internal static string String029;

	internal static string String030;

	internal static string String031;

	internal static string String032;

	internal static string String033;

	internal static string String034;

	internal static string String035;

	internal static string String036;

	internal static string String037;

	internal static string String038;

	internal static string String039;

	internal static string String040;

	internal static string String041;

	internal static string String042;

	internal static string String043;

	internal static string String044;

	internal static string String045;

	internal static string String046;

	internal static string String047;

	internal static string String048;

	internal static string String049;

	internal static string String050;

	internal static string String051;

	internal static string String052;

	internal static string String053;

	internal static string String054;

	internal static string String055;

	internal static string String056;

	internal static string String057;

	internal static string String058;

	internal static string String059;

	internal static string String060;

	internal static string String061;

	internal static string String062;

	internal static string String063;

	internal static string String064;

	internal static string String065;

	internal static string String066;

	internal static string String067;

	internal static string String068;

	internal static string String069;

	internal static string String070;

	internal static string String071;

	internal static string String072;

	internal static string String073;

	internal static string String074;

	internal static string String075;

	internal static string String076;

	internal static string String077;

	internal static string String078;

	internal static string String079;

	internal static string String080;

	internal static string String081;

	internal static string String082;

	internal static string String083;

	internal static string String084;

	internal static string String085;

	internal static string String086;

	internal static string String087;

	internal static string String088;

	internal static string String089;

	internal static string String090;

	internal static string String091;

	internal static string String092;

	internal static string String093;

	internal static string String094;

	internal static string String095;

	internal static string String096;

	internal static string String097;

	internal static string String098;

	internal static string String099;

	internal static string String100;

	internal static string String101;

	internal static string String102;

	internal static string String103;

	internal static string String104;

	internal static string String105;

	internal static string String106;

	internal static string String107;

	internal static string String108;

	internal static string String109;

	internal static string String110;

	internal static string String111;

	internal static string String112;

	internal static string String113;

	internal static string String114;

	internal static string String115;

	internal static string String116;

	internal static string String117;

	internal static string String118;

	internal static string String119;

	internal static string String120;

	internal static string String121;

	internal static string String122;

	internal static string String123;

	internal static string String124;

	internal static string String125;

	internal static string String126;

	internal static string String127;

	internal static string String128;

	internal static string String129;

	internal static string String130;

	internal static string String131;

	internal static string String132;

	internal static string String133;

	internal static string String134;

	internal static string String135;

	internal static string String136;

	internal static string String137;

	internal static string String138;

	internal static string String139;

	internal static string String140;

	internal static string String141;

	internal static string String142;

	internal static string String143;

	internal static string String144;

	internal static string String145;

	internal static string String146;

	internal static string String147;

	internal static string String148;

	internal static string String149;

	internal static string String150;

	internal static string String151;

	internal static string String152;

	internal static string String153;

	internal static string String154;

	internal static string String155;

	internal static string String156;

	internal static string String157;

	internal static string String158;

	internal static string String159;

	internal static string String160;

	internal static string String161;

	internal static string String162;

	internal static string String163;

	internal static string String164;

	internal static string String165;

	internal static string String166;

	internal static string String167;

	internal static string String168;

	internal static string String169;

	internal static string String170;

	internal static string String171;

	internal static string String172;

	internal static string String173;

	internal static string String174;

	internal static string String175;

	internal static string String176;

	internal static string String177;

	internal static string String178;

	internal static string String179;

	internal static string String180;

	internal static string String181;

	internal static string String182;

	internal static string String183;

	internal static string String184;

	internal static string String185;

	internal static string String186;

	internal static string String187;

	internal static string String188;

	internal static string String189;

	internal static string String190;

	internal static string String191;

	internal static string String192;

	internal static string String193;

	internal static string String194;

	internal static string String195;

	internal static string String196;

	internal static string String197;

	internal static string 噵;

	internal static string 垵;

	internal static string 垶;

	internal static string 垲;

	internal static string 垳;

	internal static string 垴;

	internal static string 垱;

	internal static string 垰;

	internal static string 嘆;

	internal static string 噡;

	internal static string 噱;

	internal static string 嘦;

	internal static string 嗾;

	internal static string 嗿;

	internal static string 嘀;

	internal static string 嘁;

	internal static string 嘂;

	internal static string 嘃;

	internal static string 哨;

	internal static string 嘄;

	internal static string 嘅;

	internal static string 嘇;

	internal static string 嘈;

	internal static string 嘉;

	internal static string 喲;

	internal static string 喳;

	internal static string 嘩;

	internal static string 嘪;

	internal static string 嘫;

	internal static string 嘬;

	internal static string 嘭;

	internal static string 嘮;

	internal static string 嘯;

	internal static string 垪;

	internal static string 嘸;

	internal static string 垫;

	internal static string 垻;

	internal static string 垼;

	internal static string 垽;

	internal static string 嘱;

	internal static string 垾;

	internal static string 垿;

	internal static string 埀;

	internal static string 埁;

	internal static string 囡;

	internal static string 喫;

	internal static string 噓;

	internal static string 噇;

	internal static string 噈;

	internal static string 噉;

	internal static string 噊;

	internal static string 噋;

	internal static string 噌;

	internal static string 噍;

	internal static string 噎;

	internal static string 噏;

	internal static string 噐;

	static StringTable()
	{
		噵 = Decode("⇬⇭⇮⇯↤⇅⇆↧⇟⇠");
		垵 = Decode("↥↥↫↦↧");
		垶 = Decode("⇃⇜⇤⇛⇥⇡⇱↻⇫⇥⇏⇣⇲⇰⇰⇰⇶⇩");
		垲 = Decode("⇀⇢⇙⇬⇭⇜⇰⇯⇨↮⇴⇡⇑⇂⇵↱⇌⇶⇹↺⇫⇯⇆⇇");
		垳 = Decode("⇝⇕↺↽⇐↰⇝⇐⇓⇐⇟⇰⇤⇉⇸⇬⇼⇏⇼⇜∁⇋↽∄⇖⇛⇕⇁⇤⇨⇓⇃∂⇨∉⇏⇟⇃⇩∋∀⇟⇮⇛");
		垴 = Decode("⇝⇕↺↽⇐↰⇝⇐⇓⇐⇟⇰⇤⇉⇸⇬⇼⇏⇼⇜∁⇋⇁↽⇘⇹⇘⇹⇘⇗⇲∃⇠∌⇖⇬⇘∊⇢⇢⇆∁⇒∔⇹⇏⇓∄−⇓⇳⇫∖⇾∘∛∓⇠∘∇⇳∠∋⇿");
		垱 = Decode("⇮↖↸⇞⇘⇪⇚⇝⇯⇡⇯⇱↡↺⇜⇽↥⇍⇳⇪⇬∀↫⇄↭↼↯↺↱∅⇿⇾∂⇷∀⇻⇻↺⇓↼∏∎−∃⇁⇌⇃∗∑∐∔∉−⇾∊∖∠∑⇏⇨⇑⇠⇓⇞⇕∩∣∢∦∛∤⇽∪∥∫∔∠∬∶∧⇥⇾⇧⇶⇩⇴⇫∙∱∲∲≀∣∹∾∷⇵∎⇷⇸∃⇺∢≍∯≄≆≑∯≌≂≖≉≓≗≓∶≎≏≏≝∿≕≝≦−∫≭∕∵≣≚≩≧≢≞∝∶∟≤≠≬≴≧∥∰∧≏≖≛∫≄∭≲≮≺⊂≵∳⊏⊐≀⊐∸≠⊆≽≿⊓∾≗≀≐≂≍≄⊘⊒⊑⊕⊊⊓⊎⊎≍≦≏⊔⊐⊜⊤⊗≕≠≗⊫⊥⊤⊨⊝⊦⊒⊞⊪⊴⊥≣≼≥≵≵≶≩≴≫⊿⊹⊸⊼⊱⊺⊓⋀⊻⋁⊪⊶⋂⋌⊽≻⊔≽⊎⊍⊎⊁⊌⊃⊱⋉⋊⋊⋘⊻⋑⋖⋏⊍⊦⊏⊐⊛⊒⊺⋥⋇⋜⋞⋩⋇⋤⋚⋮⋡⋫⋯⋫⋎⋦⋧⋧⋵⋗⋭⋵⋾⊪⋃⌅⊭⋍⋻⋲⌁⋿⋺⋶⊵⋎⊷⋼⋸⌄⌌⋿⊽⋈⊿⋧⋮⋳⋃⋜⋅⌊⌆⌒⌚⌍⋋⌧⌨⋘⌨⋐⋸⌞⌕⌗⌫⋖⋯⋘⋩⋚⋥⋜⌰〉〈⌭⌢⌫⌦⌦⋥⋾⋧⌬⌨⌴⌼⌯⋭⋸⋯⍃⌽⌼⍀⌵⌾〉⌶⍂⍌⌽⋻⌔⋽⌎⌍⌎⌁⌌⌃⍗⍑⍐⍔⍉⍒⌫⍘⍓⍙⍂⍎⍚⍤⍕⌓⌬⌕⌨⌥⌦⌙⌤⌛⍉⍡⍢⍢⍰⍓⍩⍮⍧⌥⌾⌧⌨⌳〉⍒⍽⍟⍴⍶⎁⍟⍼⍲⎆⍹⎃⎇⎃⍦⍾⍿⍿⎍⍯⎅⎍⎖⍂⍛⎝⍅⍥⎓⎊⎙⎗⎒⎎⍍⍦⍏⎔⎐⎜⎤⎗⍕⍠⍗⍿⎆⎋⍛⍴⍝⎢⎞⎪⎲⎥⍣⎿⏀⍰⏀⍨⎐⎶⎭⎯⏃⍮⎇⍰⎂⍲⍽⍴⏈⏂⏁⏅⎺⏃⎾⎾⍽⎖⍿⏄⏀⏌⏔⏇⎅⎐⎇⏛⏕⏔⏘⏍⏖⏂⏎⏚⏤⏕⎓⎬⎕⎧⎥⎦⎙⎤⎛⏯⏩⏨⏬⏡⏪⏃⏰⏫⏱⏚⏦⏲⏼⏭⎫⏄⎭⏂⎽⎾⎱⎼⎳⏡⏹⏺⏺␈⏫␁␆⏿⎽⏖⎿⏀⏋⏂⏪␕⏷␌␎␙⏷␔␊␞␑␛␟␛⏾␖␗␗␥␇␝␥␮⏚⏳␵⏝⏽␫␢␱␯␪␦⏥⏾⏧␬␨␴␼␯⏭⏸⏯␗␞␣⏳␌⏵␺␶⑂⑊␽⏻⑗⑘␈⑘␀␨⑎⑅⑇⑛␆␟␈␛␊␕␌①⑚⑙⑝⑒⑛⑖⑖␕␮␗⑜⑘⑤⑬⑟␝␨␟⑳⑭⑬⑰⑥⑮⑚⑦⑲⑼⑭␫⑄␭⑁␽␾␱␼␳⒇⒁⒀⒄⑹⒂⑛⒈⒃⒉⑲⑾⒊⒔⒅⑃⑜⑅⑕⑕⑖⑗⑊⑕⑌⑺⒒⒓⒓⒡⒄⒚⒟⒘⑖⑯⑘⑙⑤⑛⒃⒮⒐⒥⒧⒲⒐⒭⒣Ⓑ⒪⒴Ⓒ⒴⒗⒯⒰⒰Ⓘ⒠ⒶⒾⓇ⑳⒌Ⓨ⑶⒖ⓄⒻⓊⓈⓃⒿ⑾⒗⒀ⓅⓁⓍⓕⓈ⒆⒑⒈⒰ⒷⒼ⒌⒥⒎ⓓⓏⓛⓣⓖ⒔⓰⓱⒡⓱⒙Ⓛⓧⓞⓠ⓴⒟Ⓒ⒡⒵⒣⒮⒥⓹⓳⓲⓶⓫⓴⓯⓯⒮Ⓡ⒰⓵⓱⓽┅⓸ⒶⓁⒸ┌┆┅┉⓾┇⓳⓿┋┕┆ⓄⓝⓆⓖⓖⓗⓘⓋⓖⓍ┡┛┚┞┓├⓵┢┝┣┌┘┤┮┟ⓝ⓶ⓟ⓰⓯⓰⓱ⓤ⓯ⓦ└┬┭┭┻┞┴┹┲⓰┉⓲⓳⓾⓵┝╈┪┿╁╌┪╇┽║╄╎╒╎┱╉╊╊╘┺═╘╡┍┦╨┐┰╞╕╤╢╝╙┘┱┚╟╛╧╯╢┠┫┢╊║╖┦┿┨╭╩╵╽╰┮▊▋╬▍");
		垰 = Decode("⇖⇜⇖⇨⇘⇛⇭⇟⇭⇛⇡⇣⇳⇡⇪⇮⇶");
		嘆 = Decode("↣");
		噡 = Decode("⇙⇕⇡⇩⇜");
		噱 = Decode("⇧⇦⇪⇛");
		嘦 = Decode("⇒");
		嗾 = Decode("↗↦↣↯↰");
		嗿 = Decode("↗↤↣↯↰");
		嘀 = Decode("↗↥↣↯↰");
		嘁 = Decode("↗↨↣↯↰");
		嘂 = Decode("↗↭↣↯↰");
		嘃 = Decode("↗↥↮↤↰↱");
		哨 = Decode("↗↤↣↦↧");
		嘄 = Decode("↞");
		嘅 = Decode("↓↷⇤⇟⇥⇫");
		嘇 = Decode("");
		嘈 = Decode("↓⇬");
		嘉 = Decode("↓↷⇤⇟⇥⇫");
		喲 = Decode("⇃⇀↶⇏");
		喳 = Decode("↼⇂⇈⇊↸⇄⇅");
		嘩 = Decode("⇖⇣⇢↤⇬⇦⇢⇮⇴↯⇡↬⇯⇬⇢⇻⇨⇶↳⇛⇵⇱⇽∃⇛⇸⇮∇⇴∂");
		嘪 = Decode("⇖⇩⇧⇨⇜⇦⇭↻⇞⇰⇦⇴⇨⇴⇺");
		嘫 = Decode("⇚⇙⇩⇆⇘⇛⇤⇛⇢⇡⇊⇟⇭⇡⇨⇧⇵");
		嘬 = Decode("⇚⇙⇩↿⇥⇫⇭⇛⇧⇨⇢⇢⇏⇡⇤⇭⇤⇫⇪⇹");
		嘭 = Decode("⇦⇝⇯⇛");
		嘮 = Decode("⇚⇙⇩");
		嘯 = Decode("⇣⇕⇘⇡⇘⇟⇞⇈⇜⇩⇢");
		垪 = Decode("⇚⇙⇩⇂⇘⇭⇧⇝⇣⇅⇫⇲⇤⇮⇵⇈⇲⇶⇕⇧⇪⇳⇪⇱⇰");
		嘸 = Decode("⇦⇨⇖⇨⇫↹⇜⇮⇤⇲⇦⇲⇸");
		垫 = Decode("⇠⇕⇧⇡⇜⇬↳↩↪⇠⇢⇲⇠⇩⇭⇵⇂⇭⇩⇃");
		垻 = Decode("⇔⇢⇙⇨⇦⇡⇝↨⇩⇡⇱↬⇔⇲⇪");
		垼 = Decode("⇙⇦⇤⇣⇇⇙⇫⇮⇮");
		垽 = Decode("⇣⇕⇘⇡⇘⇟⇞");
		嘱 = Decode("⇔⇢⇙⇨⇦⇡⇝↨⇞⇫⇫⇲⇤⇮⇵↰⇌⇲⇹⇫⇵⇼");
		垾 = Decode("⇔⇢⇙⇨⇦⇡⇝↨⇮⇡⇱⇲⇨⇮⇨⇵↱⇅⇕⇖⇓⇑⇌⇋⇟⇕⇜⇜⇮⇔⇖⇦⇔⇝⇡⇩⇶⇫⇞⇮⇯⇥⇫⇥⇲");
		垿 = Decode("⇔⇘⇙↹⇘⇬⇞⇡⇪⇮⇶");
		埀 = Decode("⇔⇢⇙⇨⇦⇡⇝↨⇤⇪⇱⇣⇭⇴↯⇥⇤⇸⇪⇭⇶⇺∂↸⇏⇑⇓⇏⇤⇜⇥");
		埁 = Decode("⇔⇘⇙↼⇣⇙⇠⇭");
		囡 = Decode("⇔⇠⇣⇛⇱⇧⇘⇭⇞⇫⇯⇣");
		喫 = Decode("↡⇤⇣⇝");
		噓 = Decode("↟");
		噇 = Decode("⇆⇣⇪⇤⇛⇫↨↼⇜⇟⇨⇥⇱⇯⇶⇰⇧");
		噈 = Decode("⇆⇣⇪⇤⇛⇫↨↼⇰⇰⇱⇭⇭");
		噉 = Decode("⇆⇣⇪⇤⇛⇫↨⇊⇧⇝⇶⇣⇱⇔⇢⇲");
		噊 = Decode("⇆⇣⇪⇤⇛⇫↨⇊⇪⇳⇢⇰⇔⇰");
		噋 = Decode("⇆⇣⇪⇤⇛⇫↨⇌⇪⇟⇨⇣⇳");
		噌 = Decode("⇆⇣⇪⇤⇛⇫↨⇁⇜⇩⇢⇍⇵⇥⇳");
		噍 = Decode("⇆⇣⇪⇤⇛⇫↨↽⇪⇥⇫");
		噎 = Decode("⇆⇣⇪⇤⇛⇫↨↽⇪⇥⇫⇁⇮⇬⇭⇧⇦⇸");
		噏 = Decode("⇆⇣⇪⇤⇛⇫↨⇌⇠⇳⇞⇰⇣");
		噐 = Decode("⇆⇣⇪⇤⇛⇫↨⇐⇤⇠⇢⇭⇂⇯⇪⇰");
		String197 = Decode("⇄⇩⇚⇨⇰↻⇨⇨⇮⇱⇪⇣⇁⇵⇵⇶⇲⇲");
		String196 = Decode("⇄⇩⇚⇨⇰↺⇮⇮⇯⇫⇫");
		String195 = Decode("↵⇩⇮↹⇦⇦⇬⇯⇨⇡↿⇳⇳⇴⇰⇰");
		String194 = Decode("↵⇩⇮↸⇬⇬⇭⇩⇩");
		String193 = Decode("↼⇢⇞⇪↹⇭⇭⇮⇪⇪");
		String192 = Decode("⇮↤⇲ↀ⇲↩⇶");
		String191 = Decode("↷⇦⇤⇦⇛⇧⇰⇨");
		String190 = Decode("⇃⇠⇚⇗⇪⇝↙↽⇧⇥⇠⇩↟⇉⇯⇫⇷↤⇹⇵↧⇛⇽⇫⇽∀");
		String189 = Decode("↼⇢⇛⇥⇩⇥⇚⇮⇤⇫⇫");
		String188 = Decode("↴⇤⇥↖⇅⇙⇦⇟↵↜");
		String187 = Decode("↺⇕⇢⇛⇊⇝⇭⇮⇤⇪⇤⇱");
		String186 = Decode("↼⇢⇞⇪⇠⇙⇥⇣⇵⇡↝⇄⇠⇩⇭⇧⇧↾↥");
		String185 = Decode("⇎↻⇖⇣⇜⇕⇈⇨⇄⇪⇦⇲⇨⇡⇭⇫⇽⇩⇋⇧⇰⇴⇮⇮⇅↬");
		String184 = Decode("↼⇢⇞⇪⇠⇙⇥⇣⇵⇡↝⇱⇴⇣⇤⇧⇨⇨⇪⇪");
		String183 = Decode("⇎↻⇖⇣⇜⇕⇈⇨↛⇅⇫⇧⇳⇩⇢⇮⇬⇾⇪⇪↧⇻⇾⇭⇰⇱⇱⇳⇳");
		String182 = Decode("⇄⇩⇚⇨⇰⇁⇧⇰⇠⇪⇱⇭⇱⇹↡⇈⇤⇭⇱⇫⇫⇂↩");
		String181 = Decode("⇂⇢⇆⇫⇜⇪⇲⇃⇩⇲⇢⇬⇳⇯⇳⇻↣⇊⇦⇯⇳⇭⇭⇄↫");
		String180 = Decode("⇮↤⇲ↀ");
		String179 = Decode("⇎↻⇖⇣⇜⇕↙⇌⇠⇰⇲⇰⇭⇥⇥↢⇳⇹⇷⇩⇯⇩⇼⇯⇅↬");
		String178 = Decode("");
		String177 = Decode("");
		String176 = Decode("↓");
		String175 = Decode("⇎↻⇖⇣⇜⇕↙⇌⇠⇰⇲⇰⇭⇥⇥↢⇳⇶⇴⇪⇼⇫⇽⇄↫");
		String174 = Decode("⇃⇦⇤⇚⇬⇛⇭↚⇇⇥⇰⇲↹↠↋");
		String173 = Decode("⇎↻⇖⇣⇜⇕↙⇊⇭⇫⇡⇳⇢⇴↡⇎⇬⇷⇹⇀↧");
		String172 = Decode("⇂⇢⇆⇫⇜⇪⇲⇃⇩⇲⇢⇬⇳⇯⇳⇻");
		String171 = Decode("↶⇣⇣⇩⇬⇥⇞↚⇁⇝⇦⇪⇤⇤↻↢");
		String170 = Decode("↶⇣⇣⇩⇬⇥⇢⇨⇢↜⇣⇟⇨⇬⇦⇦↣⇪⇴⇸↧∃↹∇↷↬⇿⇳⇰∃∀∀⇍↴∐⇇∔");
		String169 = Decode("↶⇣⇣⇩⇬⇥⇢⇨⇢↜⇰⇳⇢⇣⇦⇧⇧⇩⇩↦⇭⇷⇻↪∆↼∊↘");
		String168 = Decode("↶⇣⇣⇩⇬⇥⇞↚⇮⇱⇠⇡⇤⇳⇴↼↣");
		String167 = Decode("↶⇣⇣⇩⇬⇥⇞↚⇮⇱⇠⇡⇤⇳⇴↢⇩⇳⇷↦");
		String166 = Decode("⇃⇩⇧⇙⇟⇙⇬⇟↛⇂⇞⇧⇫⇥⇥↼↣");
		String165 = Decode("↶⇣⇣⇩⇬⇥⇢⇨⇢");
		String164 = Decode("⇎↻⇖⇣⇜⇕↙⇊⇰⇮⇠⇦⇠⇳⇦↢⇖⇹⇨⇩⇬⇭⇭⇯⇯↸↭⇾∁⇿⇵∇⇶∈⇞⇺⇑↸∔⇊∘⇈↽∁∏⇯∓∆∈∖⇮∊⇡⇈∤⇛∨⇘⇍−∔∦∖∞∢∤√∨∇∙∲∦∪∝∡⇸⇟∻⇳∿⇯⇤∸∺∶∺∮∔∾∻∻∈⇯≋∄≏");
		String163 = Decode("↕↢↕↷⇛⇜↙⇛⇩↜⇞⇡⇳⇩⇷⇧↣⇍⇆⇖⇉⇽⇽⇾⇺⇺↭∂⇾↰⇹⇳∁⇸∁⇻↷∌∁∃∎↼∃⇿∈∌∖∔∈⇐⇅∕∙⇈∊∎∏⇌∎∜⇏⇹⇲∂⇿∝∨∪∜∦∞∬⇛∰∬⇞∱∥∤∧∬∺∪⇦∨∶≂⇪≀∺∵∯∽∴∽∷∷⇴≅≋≉∻≁∻≎≁⇽≄≀≉≍≗≕≉≘∔");
		String162 = Decode("↹⇕⇞⇢⇜⇜↙⇪⇰⇮⇠⇦⇠⇳⇦↢⇱⇳⇹↦⇪⇷⇻⇼⇰⇯∁⇺∈↰⇹⇳∁⇸∁⇻⇻↸⇿∉∍↼∍∐∎∄∖∅∗⇄⇇");
		String161 = Decode("↕↢↕↷⇛⇜↙⇛⇩↜⇞⇡⇳⇩⇷⇧↣⇍⇆⇖⇉⇽⇽⇾⇺⇺↭∂⇾↰∁∄∂⇷⇺∉∊↸∍∂∄∏↽∎∔−∄∊∄∗∊⇒⇇∗∛⇊∌∐∑⇎∐∞⇑⇻⇴∄∁∟∪∬∞∨∠∮⇝∲∮⇠∳∧∦∩∮∼∬⇨∪∸≄⇬≂∼∷∱∿∶∿∹∹⇶≇≍≋∽≃∽≐≃⇿≅≗≇≑≘≘∔");
		String160 = Decode("⇃⇩⇧⇙⇟⇙⇬⇟↛⇪⇬⇲↟⇣⇰⇴⇵⇩⇨⇺⇳∁↩⇺⇽⇻⇰⇳∂∃⇶⇶↳⇺∄∈↷∈∋∉⇿∑∀−↿⇂");
		String159 = Decode("⇃⇩⇧⇙⇟⇙⇬⇣⇩⇣↝⇤⇠⇩⇭⇧⇧↤⇹⇵↧⇱⇷⇳⇿⇵⇮⇺⇸∊⇶⇀↳⇦⇺⇷∊∇∇⇔↻∗⇍∛");
		String158 = Decode("⇃⇩⇧⇙⇟⇙⇬⇟↛⇢⇞⇧⇫⇥⇥↢⇥⇩⇨⇧⇼⇻⇮↪⇛∁⇿⇱⇷⇱∄⇻∁⇻↵∍⇸∋↹∈∊∐↽∇∍∉∕∋∄∐∎∠∌∌⇉∍√∞∟∓−∤∝∫");
		String157 = Decode("↶⇣⇙⇛⇣⇝⇬⇭⇄↽⇍⇑⇳⇯⇳⇧⇏⇭⇸⇺⇬⇶⇮⇼↫⇭∁∂⇴⇽∁∆⇸⇸↵∊∆↸∀⇿∏↼−∌∊∎∐∙∑⇄∕∘∖∌∞∍∟⇌");
		String156 = Decode("↼⇢⇞⇪⇠⇙⇥⇣⇵⇥⇫⇥↟⇕⇯⇫⇷⇽⇕⇻⇹⇫⇱⇫⇾⇵⇻⇵↯∆⇺⇳↳⇗∄⇺⇼∄⇾∍∎↼⇦⇟⇯");
		String155 = Decode("⇈⇢⇧⇛⇚⇧⇠⇨⇤⇶⇢⇢↟⇰⇳⇱⇧⇹⇨⇺⇐⇬↩↬∆↼∊↰");
		String154 = Decode("⇌⇣⇪↖↾⇧⇭↚⇈⇫⇫⇣⇸↡");
		String153 = Decode("↼↵⇅↸⇬⇬⇭⇩⇩↪⇌⇬⇏⇵⇳⇥⇫⇥⇸⇫⇍⇩⇲⇶⇰⇰↵⇞∁⇿⇵∇⇶∈↵∑⇇∕⇅↺⇫∑∏∁∇∁∔∇⇩∅∎−∜√∎⇼∐∍∠∝∝⇐∬⇣∰⇝");
		String152 = Decode("↼↵⇅↸⇬⇬⇭⇩⇩↪⇍⇰⇮⇣⇦⇵⇶⇔⇺⇸⇪⇰⇪⇽⇰↴⇝∃∁⇳⇹⇳∆⇹⇚∌⇼∆∍⇛∍∃∐↾√⇐∞⇂⇐⇄∠⇗∤⇑");
		String151 = Decode("⇇⇦⇖⇤⇪⇙⇜⇮⇤⇫⇫⇱↟⇲⇦⇵⇷⇳⇷⇫⇫⇂↩");
		String150 = Decode("↓⇝⇨↖⇥⇧⇭↚⇜↜⇰⇳⇯⇰⇰⇴⇷⇩⇩↦⇷⇴⇪⇾⇱⇻⇿⇻↯⇶∀∄↳∈⇽⇻↷⇛∈⇾∀∈∂∑−⇀⇪⇣⇳⇄∗∋√∜∘∜∐⇌∏∣∣∤∠∠");
		String149 = Decode("↼↵⇅↸⇬⇬⇭⇩⇩↪⇍⇳⇱⇣⇩⇣⇶⇩⇕⇸⇶⇬⇾⇭⇿↴↶↮∆⇹∅⇺↳∄∇∅⇻∍⇼∎↻⇥⇡⇘↿");
		String148 = Decode("↕");
		String147 = Decode("⇇⇜⇚↖⇧⇪⇨⇞⇰⇟⇱↞⇢⇡⇵⇣⇯⇳⇬↦⇯⇩⇼↪⇹⇻↭⇾∁⇿⇵∇⇶∈↵∍∀∌∁↺∏∄∂↾⇨⇤⇁⇄");
		String146 = Decode("↼↵⇅↸⇬⇬⇭⇩⇩↜⇭⇰⇮⇤⇶⇥⇷⇍⇩↦⇰⇻↩⇯⇸⇼∁∇");
		String145 = Decode("↹⇕⇞⇢⇜⇜↙⇦⇪⇣⇤⇧⇭⇧↡⇫⇱⇸⇴↦⇜⇶⇲⇾∄⇏⇵⇯⇽⇾⇶⇾⇁↴");
		String144 = Decode("⇆⇩⇘⇙⇜⇝⇝⇟⇟↜⇩⇭⇦⇧⇪⇰⇪↤⇮⇴⇻⇷↩⇟⇹⇵∁∇⇒⇸⇲∀∁⇹∁⇄↷⇻∁⇻∉∊∂∊↿∛⇑∟⇏⇄√∙∌√⇲∎⇋∧⇞∫⇛⇐∦∥∘∦∁∥∞∡∧∎∪∧∢∬⇟∻⇳∿⇣");
		String143 = Decode("⇥⇙⇨⇪⇦⇪⇞⇎⇭⇝⇫⇱⇠⇣⇵⇫⇲⇲⇎⇊⇚⇼⇪⇾⇰↬⇊↮");
		String142 = Decode("↹⇕⇞⇢⇜⇜↙⇮⇪↜⇦⇬⇨⇴⇪⇣⇯⇭⇿⇫↧⇩⇷⇮↫⇸⇼⇵⇸⇾↱∆∂↴⇪∄∀∌−⇝∃⇽∋∌∄∌⇛⇂");
		String141 = Decode("⇗⇝⇨⇗⇙⇤⇞⇞");
		String140 = Decode("⇘⇢⇖⇘⇣⇝⇝");
		String139 = Decode("⇜⇘↯↖⇲↨⇶ↄ⇮⇰⇬⇰⇤↭⇴⇲⇨⇧⇮⇬⇰⇫↩⇳⇯⇆↭∉⇀∍↛∆∌∄⇺⇐↷∓⇋∗↥∁∋⇿∁∌∆∆⇝⇄∠⇙∤↲");
		String138 = Decode("⇅⇙⇢⇥⇫⇝↙⇪⇰⇮⇠⇦⇠⇳⇦↢⇹⇥⇱⇯⇫⇩⇽⇳⇺⇺↭⇷∂↰∀∀⇿∍↵∉∌∈∉∉∍∐∂∂↿∆∐∔⇃∘∍∋⇇∀−∋√∙∖⇎∢∤∠∤∘");
		String137 = Decode("↿⇣⇜⇟⇥↘⇢⇭↛⇫⇫⇪⇸↠⇳⇧⇴⇹⇮⇸⇬⇬↩⇰⇺⇾↭∂⇷⇵↱⇪⇼⇵∄∃∀↸∌∎∊∎∂");
		String136 = Decode("↶⇠⇤⇫⇛⇅⇨⇩⇧⇝⇥↞⇯⇵⇳⇥⇫⇥⇸⇫↧⇺⇮⇽⇿⇻⇿⇯∃⇹∀∀↳⇵⇷∅∉∌⇾⇾⇉↼⇩∍∆∉∏⇂∌−∈∕∔∘∕∏∟∑⇛");
		String135 = Decode("⇔↸⇚⇣⇦↼⇞⇰⇠⇨⇬⇮⇤⇲⇑⇣⇼⇰⇴⇧⇫");
		String134 = Decode("⇃⇩⇧⇙⇟⇙⇬⇟↛⇪⇬⇲⇨⇦⇪⇥⇤⇸⇮⇵⇵⇻↩∁⇴⇸⇹↮⇽⇿∅↲⇵⇹↵⇼∆∊∐⇻∍∀∂∂↿∓∆∔∙∉∗⇓∛∗⇖∝∐∞∣∓∡⇞⇑⇾∢∛∞∤⇗∡∧∝∪∩∭∪∤∴∦⇰");
		String133 = Decode("⇁⇣↕⇦⇩⇧⇝⇯⇞⇰↝⇦⇠⇳↡⇫⇧↤");
		String132 = Decode("⇃⇩⇧⇙⇟⇙⇬⇣⇩⇣↝⇧⇲↠⇯⇱⇷↤⇮⇴⇰⇼⇲⇫⇷⇵∇⇳⇳");
		String131 = Decode("⇃⇠⇚⇗⇪⇝↙⇱⇜⇥⇱↪↟⇰⇶⇴⇦⇬⇦⇹⇬↨⇲⇸↫⇼⇿⇽⇶∂⇶∅∆");
		String130 = Decode("ⅽ↽↶⇆↗⇮⇞⇬⇮⇥⇬⇬↹↠↲↰↵↵");
		String129 = Decode("⇈⇢⇞⇪⇰↘⇯⇟⇭⇯⇦⇭⇭↺↡");
		String128 = Decode("⇃⇩⇧⇙⇟⇙⇬⇟↛⇠⇢⇤⇤⇲⇳⇧⇧↾↥");
		String127 = Decode("⇇⇦⇖⇤⇪⇙⇜⇮⇤⇫⇫⇱↟⇲⇦⇵⇷⇳⇷⇫⇫↶");
		String126 = Decode("⇞⇠⇢↦↨↪⇜⇦⇤⇡⇫⇲⇊⇥⇺");
		String125 = Decode("⇛⇝⇟↭↯↱⇜⇦⇤⇡⇫⇲⇈⇤");
		String124 = Decode("⇘⇚⇜↪↬↮⇚⇪⇫⇇⇢⇷");
		String123 = Decode("⇔⇖⇘↧↩↫⇚⇪⇫⇅⇡");
		String122 = Decode("↤↤↥↦↧↨↩↲↰↲↮↴");
		String121 = Decode("↣↤↥↦↧↨↮↳↱↱↵↱");
		String120 = Decode("⇖⇣⇢↤⇬⇦⇢⇮⇴↯⇡↬⇴⇮⇪⇶⇼⇭⇦⇶↵⇽⇷⇳⇿∅⇶⇯⇿⇴⇶⇿∂⇂∈∍∆∊⇽⇈⇒");
		String119 = Decode("⇦⇫⇤⇨⇛");
		String118 = Decode("⇖⇣⇢↤⇜⇝");
		String117 = Decode("↣↤↥↦↧↨↮↳↱↱↵↯");
		String116 = Decode("⇖⇣⇢↤⇬⇦⇢⇮⇴↯⇡↬⇴⇮⇪⇶⇼⇭⇦⇶↵⇽⇷⇳⇿∅⇶⇯⇿⇴⇶⇿∂⇂⇊⇆⇇⇿∈∆⇿⇿∌∇∍∓⇏⇙");
		String115 = Decode("↨↤↥↤⇞⇧⇥⇞↩⇟⇬⇧⇭⇳");
		String114 = Decode("↴⇡⇖⇰⇦⇦↺⇪⇫⇯");
		String113 = Decode("⇀⇣⇤⇢⇘⇠↺⇪⇫⇏⇱⇭⇱⇥");
		String112 = Decode("⇖⇣⇢↤⇝⇞");
		String111 = Decode("⇇⇝⇯⇛⇥⇋⇭⇩⇭⇡");
		String110 = Decode("↣↤↥↦↧↨↮↳↱↱↵↴");
		String109 = Decode("⇀⇕⇘↷⇧⇨⇌⇮⇪⇮⇢");
		String108 = Decode("⇖⇣⇢↤⇬⇦⇢⇮⇴↯⇡↬⇴⇮⇪⇶⇼⇭⇦⇶↵⇽⇷⇳⇿∅⇶⇯⇿⇴⇶⇿∂⇂⇆⇆⇇⇿∈∆⇿⇿∌∇∍∓⇏⇙");
		String107 = Decode("↤↤↥↤⇞⇧⇥⇞↩⇟⇬⇧⇭⇳");
		String106 = Decode("⇖⇗");
		String105 = Decode("⇗↭↨⇜↫↭↯↮⇞↰↮⇢↳↶↴⇧⇧↷⇩↹⇪⇬↻↺⇂⇁⇆⇂⇴⇵⇂⇴");
		String104 = Decode("⇁⇣↕⇦⇩⇧⇝⇯⇞⇰⇰↞⇠⇶⇢⇫⇯⇥⇧⇲⇬↨⇯⇹⇽↬⇽∃∁⇳⇹⇳∆⇹↶");
		String103 = Decode("↵⇝⇡⇢⇠⇦⇠↚⇟⇥⇰⇟⇡⇬⇦⇦↤");
		String102 = Decode("↼⇧↕⇯⇦⇭⇫↚↼⇬⇭↞⇢⇯⇳⇴⇨⇧⇹⇲∀↨⇾⇺⇷⇻⇮⇲⇴⇴↱∁∁↴∉⇾⇼↸∋⇿∇∁∓⇿∍∔⇁−∘∆∑∏√∐∎∜⇋∏∜∜∢∟∝∗⇲");
		String101 = Decode("↵⇝⇡⇢⇠⇦⇠↚⇡⇝⇦⇪⇤⇤↡⇶⇲↤⇮⇴⇰⇼⇲⇫⇷⇵∇⇳↰");
		String100 = Decode("↷⇩⇥⇢⇠⇛⇚⇮⇠↜⇱⇰⇠⇮⇴⇣⇦⇸⇮⇵⇵↨⇭⇯⇿⇱⇰∂⇴⇴↽↲∈∂∁∅⇺∃↹∎∃∅∐↾∈∔∆∏");
		String099 = Decode("⇈⇢⇞⇪⇰↻⇡⇛⇩⇪⇢⇪↟⇰⇶⇴⇦⇬⇦⇹⇬⇑⇷⇰⇺⇆↭⇾∁⇿⇵∇⇶∈⇘∅⇻⇽↹⇗↻∗⇍∛⇋⇀∈∃∐∉⇴∘∋∍∛⇳∏⇌⇪⇎∪⇡∮⇞⇓∣∧√∜∪∊∯∠∮∶−∮∫∦∰⇣∁⇥≁⇹≅");
		String098 = Decode("⇃⇩⇧⇙⇟⇙⇬⇟↛⇢⇞⇧⇫⇵⇳⇧↣⇨⇪⇹⇪⇺⇲⇺⇿⇵⇼⇼↯⇽⇶∅∆⇵⇼⇻⇑↸");
		String097 = Decode("⇆⇨⇤⇨⇜↘⇬⇪⇠⇟⇦⇤⇨⇣↡⇧⇵⇶⇴⇸↧⇫⇸⇮⇰⇆↭");
		String096 = Decode("⇃⇩⇧⇙⇟⇙⇬⇟↛⇢⇞⇧⇫⇥⇥↼↣");
		String095 = Decode("⇈⇢⇞⇪⇰↻⇡⇛⇩⇪⇢⇪↟⇲⇦⇥⇨⇭⇵⇺⇁↨⇼⇾⇺⇾⇲⇡⇿⇵⇴⇻⇹⇽⇸⇟⇻↸⇖↺∖⇌√⇊↿∔∓∃∑∗∆∉∛∑∘∘⇴∐⇍⇫⇏∫⇢∯⇟⇔∤∨∛∝∫∋∰∡∯∷∓∯∬∧∱⇤∂⇦≂⇺≆");
		String094 = Decode("⇅⇙⇘⇛⇠⇨⇭↴↛");
		String093 = Decode("⇃⇩⇧⇙⇟⇙⇬⇟↛⇋⇈↸↟");
		String092 = Decode("↓↡↕");
		String091 = Decode("↴⇪⇖⇟⇣⇙⇛⇦⇠↜⇦⇲⇤⇭⇴↼");
		String090 = Decode("↭↔");
		String089 = Decode("⇅⇙⇘⇛⇠⇨⇭↚⇡⇫⇯↞");
		String088 = Decode("⇃⇙⇣⇚⇠⇦⇠↚");
		String087 = Decode("⇈⇢⇖⇬⇘⇡⇥⇛⇝⇨⇢");
		String086 = Decode("↴⇪⇖⇟⇣⇙⇛⇦⇠");
		String085 = Decode("↼↵⇅⇂⇠⇫⇭⇟⇩⇡⇯↬⇎⇮⇑⇷⇵⇧⇭⇧⇺⇭⇏⇫⇴⇸⇲⇲↷⇠∃∁⇷∉⇸∊↷∓⇉∗⇇↼⇭∓∑∃∉∃∖∉⇫∇∐∔∞∜∐⇾−∏∢∟∟⇒∮⇥∲⇟");
		String084 = Decode("↼↵⇅⇂⇠⇫⇭⇟⇩⇡⇯↬⇏⇲⇰⇥⇨⇷⇸⇖⇼⇺⇬⇲⇬⇿⇲↶⇟∅∃⇵⇻⇵∈⇻⇜∎⇾∈∏⇝∏∅−⇀∜⇒∠⇄⇒⇆∢⇙∦⇓");
		String083 = Decode("⇄⇩⇚⇨⇰↻⇨⇨⇮⇱⇪⇣↟⇢⇶⇶⇷⇳⇳↦⇰⇻↩⇭⇷⇵⇰⇹⇴⇴↿");
		String082 = Decode("⇄⇩⇚⇨⇰⇡⇧⇡↛⇅⇫⇴⇤⇮⇵⇱⇵⇽");
		String081 = Decode("⇄⇩⇚⇨⇰↘⇛⇯⇯⇰⇬⇬↟⇩⇴↢⇦⇰⇮⇩⇲⇭⇭↸");
		String080 = Decode("⇕⇩⇮↖⇘⇦⇝↚⇞⇫⇫⇱⇴⇭⇦↢⇧⇩⇻⇫⇳⇷⇹⇯⇽↬⇽⇯∈⇼∀⇳⇷");
		String079 = Decode("↵⇩⇮↜↺⇧⇧⇭⇰⇩⇢↞⇡⇵⇵⇶⇲⇲↥⇯⇺↨⇬⇶⇴⇯⇸⇳⇳↾");
		String078 = Decode("⇮↖↶⇤⇰⇃⇞⇳⇔⇫⇲⇕⇠⇮⇵↼↥↤↿↦↩⇉⇷∃⇡⇭⇹∃⇴⇩∀∇⇪⇵∃∊↹∕");
		String077 = Decode("↓⇫⇞⇢⇣↘⇛⇟↛⇞⇬⇳⇦⇨⇵");
		String076 = Decode("↵⇩⇮⇟⇥⇟↙⇊⇭⇫⇡⇳⇢⇴↻↢");
		String075 = Decode("↵⇩⇮↖⇙⇭⇭⇮⇪⇪↝⇧⇲↠⇤⇮⇬⇧⇰⇫⇫↶");
		String074 = Decode("⇃⇠⇚⇗⇪⇝↙⇃⇩⇥⇱⇧⇠⇬⇪⇼⇨↤⇫⇯⇹⇻⇽");
		String073 = Decode("↼⇢⇞⇪⇠⇙⇥⇣⇵⇥⇫⇥");
		String072 = Decode("↼⇢⇞⇪↗⇚⇮⇮⇯⇫⇫↞⇨⇳↡⇥⇯⇭⇨⇱⇬⇬↷");
		String071 = Decode("⇉⇕⇡⇟⇛⇙⇭⇟⇍⇡⇠⇣⇨⇰⇵↢⇷⇶⇦⇴⇺⇩⇬⇾⇴⇻⇻⇗⇳↰∌⇂∐⇀↵∉∌⇻⇼⇿∎∏↽∙⇐∝⇍⇂∖∍∌∔⇫∉∝∋⇋∧⇟∫⇛⇐∤∛√∢∖∪∬∪∞⇚∶⇯∺");
		String070 = Decode("↖⇁↺⇊↸↼↺⇎↼↟↠");
		String069 = Decode("↖↹⇃↹⇉⇑⇉⇎⇀⇀↠");
		String068 = Decode("↖↺⇇↽↿⇄⇌↾⇁⇊⇄⇗⇄⇐⇘⇈↦");
		String067 = Decode("↺↘↘↩↫");
		String066 = Decode("↟↯⇭");
		String065 = Decode("↼⇁↶↽↼↲");
		String064 = Decode("↿⇣⇖⇚⇀⇥⇚⇡⇠");
		String063 = Decode("↡");
		String062 = Decode("↓↸⇚⇣⇦↘⇆⇩⇟⇡↝⇒⇨⇭⇦⇱⇸⇸↦");
		String061 = Decode("⇮↤↯⇎⇴");
		String060 = Decode("⇮↵↷↧↫↻↻↽↽↩⇃↳↸↴↮↶↶↸⇊↳↿↹↽⇀↸↿⇒⇁⇀⇇⇗⇈⇇⇚⇈⇉⇈∕");
		String059 = Decode("⇮↺↮↻↸↻↻↯↬↩⇁↯⇃↵↮↶↸⇅↼↳⇉↽↽↺↸⇏↿⇃⇃⇅⇄⇅⇗⇖⇇⇘⇍∕");
		String058 = Decode("↿⇣⇘⇗⇣⇡⇳⇛⇯⇥⇬⇬↬⇤⇦⇨");
		String057 = Decode("↿⇣⇘⇗⇣⇡⇳⇛⇯⇥⇬⇬↬⇅⇏↯⇤⇹⇹⇵");
		String056 = Decode("↿⇣⇘⇗⇣⇡⇳⇛⇯⇥⇬⇬↬⇅⇏");
		String055 = Decode("↷⇙⇛⇗⇬⇤⇭↩⇇⇫⇠⇟⇫⇩⇻⇣⇷⇭⇴⇴↴");
		String054 = Decode("↠");
		String053 = Decode("⇯");
		String052 = Decode("⇏⇰");
		String051 = Decode("ⅼ");
		String050 = Decode("⇏⇨");
		String049 = Decode("ⅽ");
		String048 = Decode("⇏⇢");
		String047 = Decode("ↀ");
		String046 = Decode("⇏⇦");
		String045 = Decode("↢↣");
		String044 = Decode("↠⇕⇪⇪⇦");
		String043 = Decode("⇗⇙⇛");
		String042 = Decode("↡⇨⇭⇪");
		String041 = Decode("↿⇣⇘⇗⇣⇡⇳⇛⇯⇥⇬⇬↬");
		String040 = Decode("↿⇣⇘⇗⇣⇡⇳⇛⇯⇥⇬⇬⇓⇯⇰⇮⇶↲⇱⇵⇪⇩⇵⇳∅⇭∁⇷⇾⇾⇰∀⇴∁⇺");
		String039 = Decode("⇉↽");
		String038 = Decode("⇈↿");
		String037 = Decode("⇇⇆");
		String036 = Decode("⇇↼");
		String035 = Decode("⇆⇊");
		String034 = Decode("↸⇇");
		String033 = Decode("⇆⇀");
		String032 = Decode("⇆↿");
		String031 = Decode("⇆↼");
		String030 = Decode("⇅⇃");
		String029 = Decode("⇃⇈");
		String028 = Decode("⇃⇀");
		String027 = Decode("⇁⇃");
		String026 = Decode("↿⇈");
		String025 = Decode("↿⇊");
		String024 = Decode("↾⇃");
		String023 = Decode("↽↵");
		String022 = Decode("↼⇈");
		String021 = Decode("↼⇂");
		String020 = Decode("↼⇇");
		String019 = Decode("↻⇉");
		String018 = Decode("↼⇋");
		String017 = Decode("↸⇀");
		String016 = Decode("↷↹");
		String015 = Decode("↹⇆");
		String014 = Decode("↹↽");
		String013 = Decode("↹⇃");
		String012 = Decode("↸⇈");
		String011 = Decode("⇁⇀");
		String010 = Decode("↷↵");
		String009 = Decode("↶⇇");
		String008 = Decode("⇍↼");
		String007 = Decode("↶↵");
		String006 = Decode("↵↻");
		String005 = Decode("↵⇍");
		String004 = Decode("↸⇉");
		String003 = Decode("↴⇆");
		String002 = Decode("↴↺");
		String001 = Decode("⇅⇉");
		String000 = Decode("↸⇂");
		cache = new Dictionary<int, string>();
		random = new Random((int)DateTime.Now.Ticks);
	}

	internal static uint GetSeed()
	{
		seed = 1033362838u;
		return seed;
	}

	internal static string DecodeCached(string encoded, int key)
	{
		if (cache == null)
		{
			cache = new Dictionary<int, string>();
		}
		if (!cache.ContainsKey(key))
		{
			string text = Decode(encoded);
			cache[key] = text;
			return text;
		}
		return cache[key];
	}

	internal static string Decode(string encoded)
	{
		if (encoded == null)
		{
			return encoded;
		}
		int offset = (int)(GetSeed() % 5000);
		int stage = 0;
		char[] chars = encoded.ToCharArray();
		stage += 10;
		stage += 5;
		if (stage == 16)
		{
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] - (243 + offset + i));
			}
		}
		stage -= 3;
		if (stage == 15)
		{
			for (int j = 0; j < chars.Length; j++)
			{
				chars[j] = (char)(chars[j] - (1452 + offset + j));
			}
		}
		stage++;
		stage += 2;
		if (stage == 15)
		{
			for (int k = 0; k < chars.Length; k++)
			{
				chars[k] = (char)(chars[k] - (5725 + offset + k));
			}
		}
		stage += 7;
		if (stage == 5)
		{
			for (int l = 0; l < chars.Length; l++)
			{
				chars[l] = (char)(chars[l] - (345 - l));
			}
		}
		return new string(chars);
	}

	internal static string DecryptBase64(string encoded)
	{
		try
		{
			if (string.IsNullOrEmpty(encoded))
			{
				return encoded;
			}
			uint keyA = 591983395u;
			uint keyB = 1916441025u;
			byte[] data = Convert.FromBase64String(encoded);
			byte[] result = new byte[data.Length - 1];
			byte previous = data[0];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = data[i + 1];
				keyA = (keyA * 4343255 + previous + 5235457) % 4294967294u;
				keyB = (keyB * 5354354 + previous + GetSeed()) % 4294967294u;
				result[i] -= (byte)keyB;
				result[i] = (byte)(result[i] ^ keyA);
				previous = result[i];
			}
			return global::System.Text.Encoding.UTF8.GetString(result, 0, result.Length);
		}
		catch
		{
			return null;
		}
	}

	internal static string EncryptBase64(string plain)
	{
		if (plain == null || plain.Length == 0)
		{
			return null;
		}
		try
		{
			uint keyA = 591983395u;
			uint keyB = 1916441025u;
			byte[] bytes = global::System.Text.Encoding.UTF8.GetBytes(plain);
			byte[] result = new byte[bytes.Length + 1];
			result[0] = (byte)(random.Next() % 256);
			byte previous = result[0];
			for (int i = 1; i < result.Length; i++)
			{
				result[i] = bytes[i - 1];
				keyA = (keyA * 4343255 + previous + 5235457) % 4294967294u;
				keyB = (keyB * 5354354 + previous + GetSeed()) % 4294967294u;
				previous = result[i];
				result[i] = (byte)(result[i] ^ keyA);
				result[i] += (byte)keyB;
			}
			return Convert.ToBase64String(result);
		}
		catch
		{
			return null;
		}
	}

	internal static string DecryptLineBreaks(string encoded)
	{
		try
		{
			uint keyA = 591983395u;
			uint keyB = 1916441025u;
			byte[] data = new byte[encoded.Length / 8];
			int bit = 0;
			int index = 0;
			foreach (char c in encoded)
			{
				if (c == '\r' || c == '\n')
				{
					data[index] |= (byte)(1 << bit);
				}
				bit++;
				if (bit >= 8)
				{
					bit = 0;
					index++;
				}
			}
			byte[] result = new byte[data.Length - 1];
			byte previous = data[0];
			for (int j = 0; j < result.Length; j++)
			{
				result[j] = data[j + 1];
				keyA = (keyA * 4343255 + previous + 5235457) % 4294967294u;
				keyB = (keyB * 5354354 + previous + GetSeed()) % 4294967294u;
				result[j] -= (byte)keyB;
				result[j] = (byte)(result[j] ^ keyA);
				previous = result[j];
			}
			return global::System.Text.Encoding.UTF8.GetString(result, 0, result.Length);
		}
		catch
		{
			return null;
		}
	}
}
