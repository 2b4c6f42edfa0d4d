/*
 * Guesses which carriers a tracking number could belong to, using only the shape of the text. Each
 * constant holds an anchored regular expression. Most check methods build a Regex from one
 * constant and return a fixed label when the whole input matches, or null when it does not.
 * GetAutoParsers is the public entry point: it upper-cases and trims the input once, runs every
 * check in a fixed order, and keeps the labels of those that matched. Many shapes overlap, so one
 * number can give several labels or none, and nothing ranks them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Classes
{
    /// <summary>
    /// Holds no mutable state. The patterns are public compile-time strings and each check depends
    /// only on its argument, so the same input under the same culture always gives the same list.
    /// </summary>
    public static class RegexNumbers
    {
        /// <summary>
        /// Exactly eleven digits. The ^ and $ anchors matter because Regex.Match succeeds on any
        /// matching substring; without them, a twelve-digit input would also match. RegexAsigna,
        /// RegexBluedart, RegexBreLine and several other constants below have the same pattern, so
        /// 12345678901 yields all of their labels together.
        /// </summary>
        public const string Regex17Post = "^[0-9]{11}$";
        /// <summary>
        /// Exactly ten digits, a widely shared shape. RegexAveritt, RegexBoxNow, RegexEquick,
        /// RegexGEL and the first branch of RegexDHL also accept 1234567890, so such an input
        /// returns a long list of labels.
        /// </summary>
        public const string RegexACS = "^[0-9]{10}$";
        /// <summary>
        /// Four capital letters then fourteen digits, eighteen characters in all, e.g.
        /// ABCD12345678901234. Lower-case input still matches because GetAutoParsers upper-cases
        /// the value before this pattern sees it.
        /// </summary>
        public const string RegexAdicional = "^[A-Z]{4}[0-9]{14}$";
        /// <summary>
        /// Exactly nine digits. This shape is also accepted by RegexGLSSpain, RegexNationex,
        /// RegexPilot and branches of RegexTNT, RegexUPS and RegexArcBest, so 123456789 produces
        /// many labels.
        /// </summary>
        public const string RegexAgediss = "^[0-9]{9}$";
        /// <summary>
        /// Three letters and seven digits, ten characters. RegexDayross is identical, and the
        /// three-letter branch of RegexTNT (six to thirteen digits) also accepts it, so ABC1234567
        /// yields at least three labels.
        /// </summary>
        public const string RegexAGS = "^[A-Z]{3}[0-9]{7}$";
        /// <summary>
        /// Exactly eight digits, e.g. 12345678. RegexForwardAir, RegexNaqelExpress, RegexStarTrack
        /// and RegexDPDie share the pattern, and RegexInPost and RegexIsraelPost each have an
        /// eight-digit branch.
        /// </summary>
        public const string RegexAIT = "^[0-9]{8}$";
        /// <summary>
        /// Two forms. One is ALE plus twelve letters or digits, fifteen characters in all. The
        /// other is A00 plus seven letters or digits, ten in all. Each ([A-Z]|[0-9]) repetition
        /// takes one character of either kind, so ALE1A2B3C4D5E6F and A00XY12345 both match.
        /// </summary>
        public const string RegexAllegro = @"^ALE([A-Z]|[0-9]){12}$|^A00([A-Z]|[0-9]){7}$";
        /// <summary>
        /// AOE, seven digits and one closing letter, eleven characters, e.g. AOE1234567X.
        /// </summary>
        public const string RegexAlliedExpress = @"^AOE[0-9]{7}[A-Z]$";
        /// <summary>
        /// EX, three letters, ten digits and the literal suffix YQ, seventeen characters. Other
        /// YQ-ending constants (RegexBuylogic, RegexGuangChi, RegexKWTExpress, RegexTianma and
        /// more) begin with different letters, so the leading block decides which of them fires.
        /// </summary>
        public const string RegexAliBusiness = @"^EX[A-Z]{3}[0-9]{10}YQ$";
        /// <summary>
        /// TBA plus twelve digits, fifteen characters, e.g. TBA123456789012.
        /// </summary>
        public const string RegexAmazoncom = "^TBA[0-9]{12}$";
        /// <summary>
        /// ES plus ten digits, twelve characters. RegexAramexAustralia, RegexColisPrive and
        /// RegexFastwayAustralia also accept ES1234567890 through their two-letter, ten-digit
        /// forms.
        /// </summary>
        public const string RegexAmazonShippingES = "^ES[0-9]{10}$";
        /// <summary>
        /// ANJ, two letters, ten digits and two letters, seventeen characters, e.g.
        /// ANJAB1234567890CD.
        /// </summary>
        public const string RegexAnjun = @"^ANJ[A-Z][A-Z][0-9]{10}[A-Z]{2}$";
        /// <summary>
        /// Eight alternatives with one layout: a leading letter from R, A, E, B, V, C, L or P, any
        /// second letter, nine digits and the fixed suffix IE, thirteen characters, e.g.
        /// RR123456789IE. Many postal constants below use this layout with their own suffix and
        /// letter set, and each alternative is anchored on its own.
        /// </summary>
        public const string RegexAnPost = @"^R[A-Z][0-9]{9}IE$|^A[A-Z][0-9]{9}IE$|^E[A-Z][0-9]{9}IE$|^B[A-Z][0-9]{9}IE$|^V[A-Z][0-9]{9}IE$|^C[A-Z][0-9]{9}IE$|^L[A-Z][0-9]{9}IE$|^P[A-Z][0-9]{9}IE$";
        /// <summary>
        /// AS, nine digits and CN, thirteen characters. The A branches of RegexChinaEMS and
        /// RegexChinaPost (^A[A-Z][0-9]{9}CN$) accept every value this does, so AS123456789CN
        /// yields three labels.
        /// </summary>
        public const string RegexAntEparcel = "^AS[0-9]{9}CN$";
        public const string RegexAPC = "^[0-9]{13}$|^[0-9]{13}$";
        /// <summary>
        /// Either thirteen bare digits or APPL followed by thirteen digits, seventeen characters.
        /// The bare form overlaps with RegexCQL, RegexFanCourier and other thirteen-digit patterns.
        /// </summary>
        public const string RegexAppleExpress = "^[0-9]{13}$|^APPL[0-9]{13}$";
        /// <summary>
        /// AQUA, one letter, ten digits and two letters, seventeen characters, e.g.
        /// AQUAX1234567890AB.
        /// </summary>
        public const string RegexAquiline = "^AQUA[A-Z][0-9]{10}[A-Z]{2}$";
        /// <summary>
        /// The optional 3? accepts ten digits, or eleven digits only when the first one is 3. With
        /// 31234567890 the engine takes the 3 and ten digits remain. With 41234567890 the optional
        /// part is skipped and eleven digits cannot fit {10}, so it fails.
        /// </summary>
        public const string RegexAramex = "^3?[0-9]{10}$";
        /// <summary>
        /// Two letters and ten digits, with no lookahead. RegexColisPrive and RegexFastwayAustralia
        /// reject the GB prefix that RegexInterparcel accepts, but this pattern does not, so
        /// GB1234567890 gives both this label and the RegexInterparcel label.
        /// </summary>
        public const string RegexAramexAustralia = "^[A-Z]{2}[0-9]{10}$";
        /// <summary>
        /// Three letters plus eight digits (eleven characters), or nine digits; the numeric branch
        /// shares its shape with RegexAgediss and the other nine-digit patterns.
        /// </summary>
        public const string RegexArcBest = "^[A-Z]{3}[0-9]{8}$|^[0-9]{9}$";
        /// <summary>
        /// Identical to Regex17Post, so every eleven-digit input produces both labels.
        /// </summary>
        public const string RegexAsigna = "^[0-9]{11}$";
        /// <summary>
        /// Exactly eighteen digits. RegexPaack is identical, and RegexBPost, RegexPostenNorge and
        /// RegexHermes (unless the value starts 77 or 78) also accept it, so one such input yields
        /// at least five labels.
        /// </summary>
        public const string RegexASM = "^[0-9]{18}$";
        /// <summary>
        /// Four AU-suffixed postal branches plus ^LX[0-9]{9}CN$. RegexCorreios,
        /// RegexNewZealandPost, RegexPostNord, RegexRoyalMail and RegexSingaporePost have the same
        /// LX branch, and the L branches of RegexChinaEMS and RegexChinaPost also accept
        /// LX123456789CN, so that input yields at least eight labels.
        /// </summary>
        public const string RegexAustraliaPost = "^R[A-Z][0-9]{9}AU$|^A[A-Z][0-9]{9}AU$|^V[A-Z][0-9]{9}AU$|^C[A-Z][0-9]{9}AU$|^LX[0-9]{9}CN$";
        /// <summary>
        /// Four AT-suffixed postal branches with leading letters R, A, V and C. A numeric branch
        /// takes 10 followed by twenty digits, twenty-two characters in all.
        /// </summary>
        public const string RegexAustrianPost = "^R[A-Z][0-9]{9}AT$|^A[A-Z][0-9]{9}AT$|^V[A-Z][0-9]{9}AT$|^C[A-Z][0-9]{9}AT$|^10[0-9]{20}$";
        /// <summary>
        /// Exactly ten digits, identical to RegexACS.
        /// </summary>
        public const string RegexAveritt = "^[0-9]{10}$";
        /// <summary>
        /// BY-suffixed postal layout with leading letters R, A, E, B, V, C, L and P, e.g.
        /// CP123456789BY.
        /// </summary>
        public const string RegexBelpost = "^R[A-Z][0-9]{9}BY$|^A[A-Z][0-9]{9}BY$|^E[A-Z][0-9]{9}BY$|^B[A-Z][0-9]{9}BY$|^V[A-Z][0-9]{9}BY$|^C[A-Z][0-9]{9}BY$|^L[A-Z][0-9]{9}BY$|^P[A-Z][0-9]{9}BY$";
        /// <summary>
        /// BG-suffixed postal layout with leading letters R, A, E, V, C and L; an input starting B
        /// or P with suffix BG gives no match here.
        /// </summary>
        public const string RegexBgpost = "^R[A-Z][0-9]{9}BG$|^A[A-Z][0-9]{9}BG$|^E[A-Z][0-9]{9}BG$|^V[A-Z][0-9]{9}BG$|^C[A-Z][0-9]{9}BG$|^L[A-Z][0-9]{9}BG$";
        /// <summary>
        /// BCE, two letters, ten digits and two letters, seventeen characters, e.g.
        /// BCEAB1234567890CD.
        /// </summary>
        public const string RegexBluecareExpress = "^BCE[A-Z][A-Z][0-9]{10}[A-Z][A-Z]$";
        /// <summary>
        /// Exactly eleven digits, the same pattern as Regex17Post.
        /// </summary>
        public const string RegexBluedart = "^[0-9]{11}$";
        /// <summary>
        /// Exactly six digits. RegexUdaanExpress is identical, and RegexDelnext also accepts any
        /// six digits because it allows letters or digits in each position.
        /// </summary>
        public const string RegexBoltExpress = "^[0-9]{6}$";
        /// <summary>
        /// One digit, three letters and seven digits, eleven characters, e.g. 1ABC1234567.
        /// </summary>
        public const string RegexBorderExpress = "^[0-9][A-Z]{3}[0-9]{7}$";
        /// <summary>
        /// D followed by eleven letters or digits in any mix, twelve characters, e.g. D1A2B3C4D5E6.
        /// </summary>
        public const string RegexBorlange = "^D([0-9]|[A-Z]){11}$";
        /// <summary>
        /// Exactly ten digits, identical to RegexACS and RegexAveritt.
        /// </summary>
        public const string RegexBoxNow = "^[0-9]{10}$";
        /// <summary>
        /// BE-suffixed postal branches mixed with numeric ones of eighteen and twenty-four digits.
        /// There is also an LVS branch: LVS, sixteen digits and an optional letter-digit pair, so
        /// it is nineteen or twenty-one characters long, e.g. LVS1234567890123456A1.
        /// </summary>
        public const string RegexBPost = "^R[A-Z][0-9]{9}BE$|^A[A-Z][0-9]{9}BE$|^V[A-Z][0-9]{9}BE$|^[0-9]{18}$|^[0-9]{24}$|^E[A-Z][0-9]{9}BE$|^L[A-Z][0-9]{9}BE$|^LVS[0-9]{16}([A-Z][0-9])?$";
        public const string RegexBPostInternational = "^C[A-Z][0-9]{9}BE$";
        /// <summary>
        /// Exactly eleven digits, the same pattern as Regex17Post.
        /// </summary>
        public const string RegexBreLine = "^[0-9]{11}$";
        /// <summary>
        /// Sixteen digits, or twelve digits not starting with 77 or 78. The lookahead (?!7[7-8])
        /// only looks at the first two characters, so 771234567890 is rejected and 177123456789
        /// passes.
        /// </summary>
        public const string RegexBRT = "^[0-9]{16}$|^(?!7[7-8])[0-9]{12}$";
        public const string RegexBRTClassic = "^(?!7[7-8])[0-9]{12}$";
        /// <summary>
        /// BLG, two letters, ten digits and YQ, seventeen characters, e.g. BLGAB1234567890YQ.
        /// </summary>
        public const string RegexBuylogic = @"^BLG[A-Z]{2}[0-9]{10}YQ$";
        /// <summary>
        /// Five alternatives: LP plus fourteen digits; two letters, sixteen digits and two letters;
        /// CNCAI plus sixteen digits; CN, two letters and eleven digits; or twenty-four digits. The
        /// CN branch equals RegexTechMox and the second branch equals RegexPakTrac, so
        /// CNAB12345678901 and AB1234567890123456CD each give two labels.
        /// </summary>
        public const string RegexCainiao = "^LP[0-9]{14}$|^[A-Z]{2}[0-9]{16}[A-Z]{2}$|^CNCAI[0-9]{16}$|^CN[A-Z]{2}[0-9]{11}$|^[0-9]{24}$";
        /// <summary>
        /// CA-suffixed postal branches with leading letters R, A, E, V, C and L, plus any sixteen
        /// digits. That last branch overlaps RegexDPDfr, RegexEnvialia, RegexUBI and other
        /// sixteen-digit patterns.
        /// </summary>
        public const string RegexCanadaPost = "^R[A-Z][0-9]{9}CA$|^A[A-Z][0-9]{9}CA$|^E[A-Z][0-9]{9}CA$|^V[A-Z][0-9]{9}CA$|^C[A-Z][0-9]{9}CA$|^L[A-Z][0-9]{9}CA$|^[0-9]{16}$";
        /// <summary>
        /// D followed by eighteen to twenty-one digits, nineteen to twenty-two characters in all,
        /// e.g. D123456789012345678.
        /// </summary>
        public const string RegexCanpar = "^D[0-9]{18,21}$";
        /// <summary>
        /// Exactly seven digits. RegexCeleritas, RegexEShipper, RegexGFE, RegexLynden and
        /// RegexMasKargo are identical, and the {7,9} branch of RegexMondialRelay also accepts
        /// seven digits.
        /// </summary>
        public const string RegexCargoInternational = "^[0-9]{7}$";
        /// <summary>
        /// Four digits, a literal hyphen and eight digits, e.g. 1234-12345678. Trim removes only
        /// outer whitespace, so the hyphen must be present for a match.
        /// </summary>
        public const string RegexCargoLine = "^[0-9]{4}-[0-9]{8}$";
        /// <summary>
        /// CARG, one letter, ten digits and two letters, seventeen characters.
        /// </summary>
        public const string RegexCaribou = "^CARG[A-Z][0-9]{10}[A-Z]{2}$";
        /// <summary>
        /// Three letters, a hyphen and five digits, e.g. ABC-12345.
        /// </summary>
        public const string RegexCastores = "^[A-Z]{3}-[0-9]{5}$";
        public const string RegexCDLDelivers = "^[0-9]{4}EC[0-9]{7}$|^[0-9]{5}.[0-9]{6}$";
        /// <summary>
        /// Exactly seven digits, identical to RegexCargoInternational.
        /// </summary>
        public const string RegexCeleritas = "^[0-9]{7}$";
        /// <summary>
        /// CZ-suffixed postal layout with leading letters R, A, E, B, V, C, L and P.
        /// </summary>
        public const string RegexCeskaPost = "^R[A-Z][0-9]{9}CZ$|^A[A-Z][0-9]{9}CZ$|^E[A-Z][0-9]{9}CZ$|^B[A-Z][0-9]{9}CZ$|^V[A-Z][0-9]{9}CZ$|^C[A-Z][0-9]{9}CZ$|^L[A-Z][0-9]{9}CZ$|^P[A-Z][0-9]{9}CZ$";
        /// <summary>
        /// CN-suffixed E, L and A postal branches, plus an E branch ending in CS. The L and A
        /// branches also match values that RegexChinaPost and RegexAntEparcel accept.
        /// </summary>
        public const string RegexChinaEMS = "^E[A-Z][0-9]{9}CN$|^L[A-Z][0-9]{9}CN$|^A[A-Z][0-9]{9}CN$|^E[A-Z][0-9]{9}CS$";
        /// <summary>
        /// CN-suffixed L, A and R postal branches, e.g. RA123456789CN.
        /// </summary>
        public const string RegexChinaPost = "^L[A-Z][0-9]{9}CN$|^A[A-Z][0-9]{9}CN$|^R[A-Z][0-9]{9}CN$";
        /// <summary>
        /// Ten characters: a letter first, then letters or digits. The lookahead (?![A-Z]{10})
        /// rejects a value made only of letters, so ABCDEFGHIJ fails and ABCDEFGHI1 passes.
        /// </summary>
        public const string RegexChitChatsExpress = "^(?![A-Z]{10})[A-Z]([A-Z]|[0-9]){9}$";
        /// <summary>
        /// FR-suffixed postal branches with leading letters E, F, H, K, L, M and B. Other branches
        /// take 6M or 6W plus eleven digits, or fourteen digits ending in K, e.g. 12345678901234K.
        /// </summary>
        public const string RegexChronoPostFR = "^E[A-Z][0-9]{9}FR$|^F[A-Z][0-9]{9}FR$|^H[A-Z][0-9]{9}FR$|^K[A-Z][0-9]{9}FR$|^L[A-Z][0-9]{9}FR$|^M[A-Z][0-9]{9}FR$|^B[A-Z][0-9]{9}FR$|^6M[0-9]{11}$|^6W[0-9]{11}$|^[0-9]{14}K$";
        /// <summary>
        /// CPT, six digits, four letters and seven digits, twenty characters, e.g.
        /// CPT123456ABCD1234567.
        /// </summary>
        public const string RegexChukou1 = "^CPT[0-9]{6}[A-Z]{4}[0-9]{7}$";
        /// <summary>
        /// CJSG, two letters and eight digits, fourteen characters.
        /// </summary>
        public const string RegexCJLogisticsSG = "^CJSG[A-Z]{2}[0-9]{8}$";
        /// <summary>
        /// CJ, three letters, ten digits and two letters, seventeen characters.
        /// </summary>
        public const string RegexCJPacket = "^CJ[A-Z]{3}[0-9]{10}[A-Z]{2}$";
        /// <summary>
        /// Either CNFR or FR plus two letters, then twelve or thirteen digits and the suffix HD,
        /// e.g. FRAB123456789012HD.
        /// </summary>
        public const string RegexColicoli = "^CNFR[0-9]{12,13}HD$|^FR[A-Z]{2}[0-9]{12,13}HD$";
        /// <summary>
        /// Four alternatives: seventeen digits; 3, eleven digits, a letter and four digits; a
        /// letter and sixteen digits; or two letters and ten digits. In the last one, (?!GB) turns
        /// away the GB prefix that RegexInterparcel accepts, so GB1234567890 does not produce this
        /// label.
        /// </summary>
        public const string RegexColisPrive = "^[0-9]{17}$|^3[0-9]{11}[A-Z][0-9]{4}$|^[A-Z][0-9]{16}$|^(?!GB)[A-Z]{2}[0-9]{10}$";
        public const string RegexColissimo = "^C[A-Z][0-9]{9}FR$|^8([A-Z|0-9])[0-9]{11}$|^6([A-Z|0-9])[0-9]{11}$|^[0-9][A-Z][0-9]{11}$";
        /// <summary>
        /// BR-suffixed postal layout with leading letters R, A, E, D, M, V, C, L, J and P, plus the
        /// LX…CN branch shared with RegexAustraliaPost. The D branch accepts every value that the
        /// first branch of RegexDirectLog accepts.
        /// </summary>
        public const string RegexCorreios = "^R[A-Z][0-9]{9}BR$|^A[A-Z][0-9]{9}BR$|^E[A-Z][0-9]{9}BR$|^D[A-Z][0-9]{9}BR$|^M[A-Z][0-9]{9}BR$|^V[A-Z][0-9]{9}BR$|^C[A-Z][0-9]{9}BR$|^L[A-Z][0-9]{9}BR$|^J[A-Z][0-9]{9}BR$|^P[A-Z][0-9]{9}BR$|^LX[0-9]{9}CN$";
        public const string RegexCorreosES = "^P[A-Z]([0-9]|[A-Z]){15}[0-9]{5}[A-Z]$|^U[A-Z][0-9]{2,3}[A-Z]{1,2}[0-9]{16,17}[A-Z]$|^CD([0-9]|[A-Z]){20}[A-Z]$|^R[A-Z][0-9]{9}ES$|^A[A-Z][0-9]{9}ES$|^E[A-Z][0-9]{9}ES$|^D[A-Z][0-9]{9}ES$|^M[A-Z][0-9]{9}ES$|^V[A-Z][0-9]{9}ES$|^C[A-Z][0-9]{9}ES$|^L[A-Z][0-9]{9}ES$|^J[A-Z][0-9]{9}BR$|^P[A-Z][0-9]{9}ES$|^PC[A-Z]{2}[0-9]{19}$";
        /// <summary>
        /// Twenty-three or sixteen digits.
        /// </summary>
        public const string RegexCorreosExpress = "^[0-9]{23}$|^[0-9]{16}$";
        /// <summary>
        /// UY-suffixed postal layout with leading letters R, A, E, V, C and L.
        /// </summary>
        public const string RegexCorreoUruguayo = "^R[A-Z][0-9]{9}UY$|^A[A-Z][0-9]{9}UY$|^E[A-Z][0-9]{9}UY$|^V[A-Z][0-9]{9}UY$|^C[A-Z][0-9]{9}UY$|^L[A-Z][0-9]{9}UY$";
        /// <summary>
        /// Any twelve digits, including those starting 77 or 78 that the many (?!7[7-8]) patterns
        /// reject. RegexEasyMail and RegexGo are identical, so 771234567890 still yields these
        /// labels.
        /// </summary>
        public const string RegexCourierCenter = "^[0-9]{12}$";
        public const string RegexCouriersPlease = "^CP([A-Z|0-9]){12,15}$";
        /// <summary>
        /// Exactly thirteen digits, shared with RegexDirectFreightAU, RegexFanCourier,
        /// RegexFedexPL, RegexIllox and RegexIML.
        /// </summary>
        public const string RegexCQL = "^[0-9]{13}$";
        /// <summary>
        /// PT-suffixed postal branches with leading letters R, A, E, V, C, L and O.
        /// </summary>
        public const string RegexCTT = "^R[A-Z][0-9]{9}PT$|^A[A-Z][0-9]{9}PT$|^E[A-Z][0-9]{9}PT$|^V[A-Z][0-9]{9}PT$|^C[A-Z][0-9]{9}PT$|^L[A-Z][0-9]{9}PT$|^O[A-Z][0-9]{9}PT$";
        /// <summary>
        /// Exactly twenty-two digits. The last branch of RegexUSPS (^[0-9]{22}$) accepts every
        /// value this does.
        /// </summary>
        public const string RegexCTTExpress = "^[0-9]{22}$";
        /// <summary>
        /// Five letters and eight digits, thirteen characters, e.g. ABCDE12345678.
        /// </summary>
        public const string RegexCycloon = "^[A-Z]{5}[0-9]{8}$";
        /// <summary>
        /// CY-suffixed postal layout with leading letters R, A, E, V, C and L.
        /// </summary>
        public const string RegexCyprusPost = "^R[A-Z][0-9]{9}CY$|^A[A-Z][0-9]{9}CY$|^E[A-Z][0-9]{9}CY$|^V[A-Z][0-9]{9}CY$|^C[A-Z][0-9]{9}CY$|^L[A-Z][0-9]{9}CY$";
        /// <summary>
        /// Twenty digits that do not begin with 0034, or eleven digits. For 00341234567890123456
        /// the first branch fails at the lookahead; RegexDHL accepts that value through
        /// ^0034[0-9]{16}$.
        /// </summary>
        public const string RegexDachser = "^(?!0034)[0-9]{20}$|^[0-9]{11}$";
        /// <summary>
        /// Twenty digits not beginning 0034. RegexKuhneNagel, RegexSwissPostCargo and RegexZhiteng
        /// are identical, so one such input yields all four labels.
        /// </summary>
        public const string RegexDAO365 = "^(?!0034)[0-9]{20}$";
        /// <summary>
        /// Identical to RegexAGS, so both labels always appear together.
        /// </summary>
        public const string RegexDayross = "^[A-Z]{3}[0-9]{7}$";
        /// <summary>
        /// Exactly fourteen digits. RegexDPDhk, RegexGLSNederland, RegexPrimeTime, RegexUKMail and
        /// RegexXpressBees are identical, and RegexDPD, RegexDPDuk, RegexRincos and
        /// RegexRussianPost have fourteen-digit branches.
        /// </summary>
        public const string RegexDBSchenker = "^[0-9]{14}$";
        /// <summary>
        /// Twelve digits not starting 77 or 78. RegexDPEX, RegexJTExpress, RegexMRW, RegexSaia,
        /// RegexSagawa, RegexSMSA, RegexSpeedex and RegexYamato use the same pattern.
        /// </summary>
        public const string RegexDelhivery = "^(?!7[7-8])[0-9]{12}$";
        /// <summary>
        /// Six characters, each a letter or digit in any mix, so ABC123 and 123456 both match. The
        /// latter is also accepted by RegexBoltExpress and RegexUdaanExpress.
        /// </summary>
        public const string RegexDelnext = "^([0-9]|[A-Z]){6}$";
        /// <summary>
        /// Exactly eleven digits, the same pattern as Regex17Post.
        /// </summary>
        public const string RegexDerKurier = "^[0-9]{11}$";
        /// <summary>
        /// One letter and eight digits, nine characters, e.g. A12345678.
        /// </summary>
        public const string RegexDicom = "^[A-Z][0-9]{8}$";
        /// <summary>
        /// Fourteen branches. They cover ten digits; JJD with 13, 18, 20, 21 or 24 digits (the
        /// 18-digit form may end in one letter); 0034 or 34 plus sixteen digits; twelve digits not
        /// starting 77 or 78; DE-suffixed C, R and L postal shapes; and a twenty-character A code
        /// whose first nineteen characters may not all be letters. A1B2C3D4E5F6G7H8I9J0 matches
        /// that last branch.
        /// </summary>
        public const string RegexDHL = "^[0-9]{10}$|^JJD[0-9]{20}$|^JJD[0-9]{18}$|^JJD[0-9]{18}[A-Z]$|^JJD[0-9]{13}$|^JJD[0-9]{24}$|^JJD[0-9]{21}$|^0034[0-9]{16}$|^34[0-9]{16}$|^(?!7[7-8])[0-9]{12}$|^C[A-Z][0-9]{9}DE$|^R[A-Z][0-9]{9}DE$|^L[A-Z][0-9]{9}DE$|^(?![A-Z]{19,20})A([A-Z]|[0-9]){19}$";
        public const string RegexDHLDeutsche = "^JJD[0-9]{18}$|^JJD[0-9]{18}[A-Z]$|^JJD[0-9]{24}$|^JJD[0-9]{13}$|^JJD[0-9]{21}$|^0034[0-9]{16}$|^34[0-9]{16}$|^(?!7[7-8])[0-9]{12}$|^C[A-Z][0-9]{9}DE$|^R[A-Z][0-9]{9}DE$|^L[A-Z][0-9]{9}DE$|^[A-Z][A-Z][0-9]{9}JP$|^(?![A-Z]{19,20})A([A-Z]|[0-9]){19}$";
        public const string RegexDHLDeutscheAPI = "^C[A-Z][0-9]{9}DE$|^R[A-Z][0-9]{9}DE$|^L[A-Z][0-9]{9}DE$|^(?![A-Z]{19,20})A([A-Z]|[0-9]){19}$";
        /// <summary>
        /// Exactly five digits, e.g. 12345.
        /// </summary>
        public const string RegexDHLDeliverIT = "^[0-9]{5}$";
        /// <summary>
        /// Nine digits, or WAO plus seven digits, e.g. WAO1234567.
        /// </summary>
        public const string RegexDHLActiveTracing = "^[0-9]{9}$|^WAO[0-9]{7}$";
        /// <summary>
        /// One digit, two letters and four digits, seven characters, e.g. 1AB2345.
        /// </summary>
        public const string RegexDHLAirFreight = "^[0-9][A-Z]{2}[0-9]{4}$";
        /// <summary>
        /// Six alternatives: 21 to 25 digits not starting 92 to 95 (which keeps out prefixes that
        /// RegexUSPS lists); GM plus eighteen digits; sixteen digits; HK, three letters, SHI and
        /// thirteen digits; eight digits; or CN, three to six letters and nine to seventeen digits.
        /// </summary>
        public const string RegexDHLeCommerce = "^(?!9[2-5])[0-9]{21,25}$|^GM[0-9]{18}$|^[0-9]{16}$|^HK[A-Z]{3}SHI[0-9]{13}$|^[0-9]{8}$|^CN[A-Z]{3,6}[0-9]{9,17}$";
        public const string RegexDHLeCommerceAsia = "^RS[0-9]{9}DE$|^[0-9]{16}$|^HK[A-Z]{3}SHI[0-9]{13}$|^CN[A-Z]{3,6}[0-9]{9,17}$";
        /// <summary>
        /// 3SP, two letters and eight digits, thirteen characters, e.g. 3SPAB12345678.
        /// </summary>
        public const string RegexDHLParcelNL = "^3SP[A-Z]{2}[0-9]{8}$";
        /// <summary>
        /// Ten or eleven digits, so it overlaps both the ten-digit group around RegexACS and the
        /// eleven-digit group around Regex17Post.
        /// </summary>
        public const string RegexDHLParcelPL = "^[0-9]{10,11}$";
        /// <summary>
        /// JJD plus twenty digits, or ten digits. RegexDHL contains both branches, so any value
        /// that gives this label also gives the RegexDHL label.
        /// </summary>
        public const string RegexDHLParcelPT = "^JJD[0-9]{20}$|^[0-9]{10}$";
        /// <summary>
        /// DX, four letters and seven digits (thirteen characters), or nine digits.
        /// </summary>
        public const string RegexDinamex = "^DX[A-Z]{4}[0-9]{7}$|^[0-9]{9}$";
        public const string RegexDinamexTForceLTL = "^[0-9]{9}$";
        /// <summary>
        /// Exactly thirteen digits, identical to RegexCQL.
        /// </summary>
        public const string RegexDirectFreightAU = "^[0-9]{13}$";
        /// <summary>
        /// RE, nine digits and SE. The R branch of RegexPostNord (^R[A-Z][0-9]{9}SE$) accepts every
        /// value this does, so RE123456789SE yields both labels.
        /// </summary>
        public const string RegexDirectLink = "^RE[0-9]{9}SE$";
        /// <summary>
        /// D, one letter, nine digits and BR, which the D branch of RegexCorreios also accepts; or
        /// fourteen digits, shared with RegexDBSchenker and others.
        /// </summary>
        public const string RegexDirectLog = "^D[A-Z][0-9]{9}BR$|^[0-9]{14}$";
        /// <summary>
        /// Fourteen digits with one optional trailing letter, or three letters and twenty-two
        /// digits. 12345678901234A matches the second form but no plain fourteen-digit pattern.
        /// </summary>
        public const string RegexDPD = "^[0-9]{14}$|^[0-9]{14}[A-Z]$|^[A-Z]{3}[0-9]{22}$";
        /// <summary>
        /// Thirteen digits, fourteen digits and a digit-letter pair in sequence, which comes to
        /// twenty-eight digits and then one letter, twenty-nine characters.
        /// </summary>
        public const string RegexDPDat = "^[0-9]{13}[0-9]{14}([0-9][A-Z])$";
        /// <summary>
        /// Exactly sixteen digits.
        /// </summary>
        public const string RegexDPDfr = "^[0-9]{16}$";
        /// <summary>
        /// Exactly fourteen digits, identical to RegexDBSchenker.
        /// </summary>
        public const string RegexDPDhk = "^[0-9]{14}$";
        /// <summary>
        /// Exactly eight digits, identical to RegexAIT.
        /// </summary>
        public const string RegexDPDie = "^[0-9]{8}$";
        public const string RegexDPDpl = "^[0-9]{13}([0-9|A-Z])$";
        /// <summary>
        /// Exactly fifteen digits. RegexJNE and RegexRoyalShipments are identical.
        /// </summary>
        public const string RegexDPDpt = "^[0-9]{15}$";
        /// <summary>
        /// Two letters and nine digits, eleven characters. The (?!KI) branch of RegexGLS and the
        /// two-letter branch of RegexTNT also accept AB123456789.
        /// </summary>
        public const string RegexDPDru = "^[A-Z]{2}[0-9]{9}$";
        /// <summary>
        /// Ten or fourteen digits, the same two lengths as RegexRincos.
        /// </summary>
        public const string RegexDPDuk = "^[0-9]{10}$|^[0-9]{14}$";
        /// <summary>
        /// Same twelve-digit, no-77/78 pattern as RegexDelhivery.
        /// </summary>
        public const string RegexDPEX = "^(?!7[7-8])[0-9]{12}$";
        /// <summary>
        /// Two letters, six digits and two letters, ten characters, e.g. AB123456CD.
        /// </summary>
        public const string RegexEasFlex = "^[A-Z]{2}[0-9]{6}[A-Z]{2}$";
        /// <summary>
        /// Any twelve digits, identical to RegexCourierCenter.
        /// </summary>
        public const string RegexEasyMail = "^[0-9]{12}$";
        /// <summary>
        /// A followed by fifteen digits, sixteen characters.
        /// </summary>
        public const string RegexEcho = "^A[0-9]{15}$";
        /// <summary>
        /// Exactly nine digits, the shared shape noted at RegexAgediss.
        /// </summary>
        public const string RegexEcomExpress = "^[0-9]{9}$";
        /// <summary>
        /// Exactly nine digits, identical to RegexEcomExpress.
        /// </summary>
        public const string RegexEcont = "^[0-9]{9}$";
        /// <summary>
        /// CNESP plus nineteen or twenty digits, or any twelve digits. The second branch has no
        /// 77/78 lookahead.
        /// </summary>
        public const string RegexEcoScooting = "^CNESP[0-9]{19,20}$|^[0-9]{12}$";
        /// <summary>
        /// Four letters and ten digits, fourteen characters, e.g. ABCD1234567890.
        /// </summary>
        public const string RegexEkart = "^[A-Z]{4}[0-9]{10}$";
        public const string RegexELTA = "^R[A-Z][0-9]{9}GR$|^A[A-Z][0-9]{9}GR$|^E[A-Z][0-9]{9}GR$|^V[A-Z][0-9]{9}GR$|^C[A-Z][0-9]{9}GR$|^L[A-Z][0-9]{9}GR$|^B[A-Z][0-9]{9}GR$|^Z[A-Z][0-9]{9}GR|^P[A-Z][0-9]{9}GR$";
        /// <summary>
        /// Eight digits, or the literal prefix 176- and eight digits, e.g. 176-12345678.
        /// </summary>
        public const string RegexEmiratesCargo = "^[0-9]{8}$|^176-[0-9]{8}$";
        /// <summary>
        /// AE-suffixed postal layout with leading letters R, A, E, V, C, L, B and Z.
        /// </summary>
        public const string RegexEmiratesPost = "^R[A-Z][0-9]{9}AE$|^A[A-Z][0-9]{9}AE$|^E[A-Z][0-9]{9}AE$|^V[A-Z][0-9]{9}AE$|^C[A-Z][0-9]{9}AE$|^L[A-Z][0-9]{9}AE$|^B[A-Z][0-9]{9}AE$|^Z[A-Z][0-9]{9}AE$";
        /// <summary>
        /// KP, twelve digits and CN, sixteen characters.
        /// </summary>
        public const string RegexEMPS = "^KP[0-9]{12}CN$";
        /// <summary>
        /// Two hyphenated forms. One is four digits, a letter, a hyphen and six letters or digits
        /// (twelve characters). The other is four digits, a hyphen and twelve letters or digits
        /// (seventeen characters), e.g. 1234A-AB12CD.
        /// </summary>
        public const string RegexEntrego = "^[0-9]{4}[A-Z]-([0-9]|[A-Z]){6}$|^[0-9]{4}-([0-9]|[A-Z]){12}$";
        /// <summary>
        /// Exactly sixteen digits.
        /// </summary>
        public const string RegexEnvialia = "^[0-9]{16}$";
        /// <summary>
        /// EPG and fifteen digits, eighteen characters.
        /// </summary>
        public const string RegexEPostGlobal = "^EPG[0-9]{15}$";
        /// <summary>
        /// Exactly ten digits, identical to RegexACS.
        /// </summary>
        public const string RegexEquick = "^[0-9]{10}$";
        /// <summary>
        /// Exactly seven digits, identical to RegexCargoInternational.
        /// </summary>
        public const string RegexEShipper = "^[0-9]{7}$";
        /// <summary>
        /// Three forms. Ten digits; twelve digits not starting 77 or 78, then a letter and nine
        /// digits (twenty-two characters); or twenty-two digits not starting 92 to 95. The first
        /// lookahead tests the start of the whole string.
        /// </summary>
        public const string RegexEstafeta = "^[0-9]{10}$|^(?!7[7-8])[0-9]{12}[A-Z][0-9]{9}$|^(?!9[2-5])[0-9]{22}$";
        /// <summary>
        /// Exactly ten digits.
        /// </summary>
        public const string RegexEstesExpress = "^[0-9]{10}$";
        /// <summary>
        /// Eight digits, or the literal prefix 071- and eight digits.
        /// </summary>
        public const string RegexEthiopianAirlinesCargo = "^[0-9]{8}$|^071-[0-9]{8}$";
        /// <summary>
        /// Twenty-four digits. RegexExpressOne is identical, and RegexBPost, RegexCainiao,
        /// RegexInPost, RegexPostIran and RegexTransOFlex each have a twenty-four-digit branch.
        /// </summary>
        public const string RegexEurodis = "^[0-9]{24}$";
        /// <summary>
        /// H followed by fifteen letters or digits, sixteen characters.
        /// </summary>
        public const string RegexEvri = "^H([A-Z]|[0-9]){15}$";
        /// <summary>
        /// H and eight digits, nine characters, e.g. H12345678.
        /// </summary>
        public const string RegexExpeditors = "^H[0-9]{8}$";
        /// <summary>
        /// Twenty-four digits, identical to RegexEurodis.
        /// </summary>
        public const string RegexExpressOne = "^[0-9]{24}$";
        /// <summary>
        /// Exactly thirteen digits, identical to RegexCQL.
        /// </summary>
        public const string RegexFanCourier = "^[0-9]{13}$";
        /// <summary>
        /// Two letters and ten digits, where (?!GB) rejects the GB prefix. This is the same as the
        /// last branch of RegexColisPrive, so both labels appear together.
        /// </summary>
        public const string RegexFastwayAustralia = "^(?!GB)[A-Z]{2}[0-9]{10}$";
        public const string RegexFedex = @"(\b96\d{20}\b)|(\b\d{15}\b)|(\b\d{12}\b)|\b((98\d\d\d\d\d?\d\d\d\d|98\d\d) ?\d\d\d\d ?\d\d\d\d( ?\d\d\d)?)\b|^[0-9]{15}$|^(?!9[2-5])[0-9]{22}$|^(?!0034)[0-9]{20}$";
        /// <summary>
        /// GLO, four digits, two letters and eleven digits, twenty characters, e.g.
        /// GLO1234AB12345678901.
        /// </summary>
        public const string RegexFedexCrossBorder = "^GLO[0-9]{4}[A-Z]{2}[0-9]{11}$";
        /// <summary>
        /// Exactly ten digits.
        /// </summary>
        public const string RegexFedexFR = "^[0-9]{10}$";
        /// <summary>
        /// Exactly thirteen digits.
        /// </summary>
        public const string RegexFedexPL = "^[0-9]{13}$";
        /// <summary>
        /// Twelve digits not starting 77 or 78, or eleven digits.
        /// </summary>
        public const string RegexFedexUK = "^(?!7[7-8])[0-9]{12}$|^[0-9]{11}$";
        /// <summary>
        /// O and ten digits, eleven characters.
        /// </summary>
        public const string RegexFercam = "^O[0-9]{10}$";
        /// <summary>
        /// FO, three letters and eleven digits, sixteen characters.
        /// </summary>
        public const string RegexFleetOptics = "^FO[A-Z]{3}[0-9]{11}$";
        /// <summary>
        /// Exactly eight digits, identical to RegexAIT.
        /// </summary>
        public const string RegexForwardAir = "^[0-9]{8}$";
        public const string RegexGati = "^[0-9]{9}$"; // старый формат: AA15618753 или старый AA18396100
        /// <summary>
        /// Eleven to thirteen digits, so it overlaps the eleven-, twelve- and thirteen-digit
        /// groups, including twelve-digit values starting 77 or 78.
        /// </summary>
        public const string RegexGeis = "^[0-9]{11,13}$";
        /// <summary>
        /// Exactly ten digits.
        /// </summary>
        public const string RegexGEL = "^[0-9]{10}$";
        /// <summary>
        /// Exactly seven digits, identical to RegexCargoInternational.
        /// </summary>
        public const string RegexGFE = "^[0-9]{7}$";
        /// <summary>
        /// G and eleven digits, twelve characters.
        /// </summary>
        public const string RegexGFSExpress = "^G[0-9]{11}$";
        /// <summary>
        /// GU, nine digits and US, thirteen characters.
        /// </summary>
        public const string RegexGlobalPost = "^GU[0-9]{9}US$";
        /// <summary>
        /// Nine alternatives of mixed lengths. The (?!KI) lookahead on the two-letter, nine-digit
        /// branch rejects the KI prefix that RegexLeopards uses, so KI123456789 gets the Leopards
        /// label but not this one. Further branches include GLS plus seventeen digits and the
        /// eight-character two digits, three letters, three digits form.
        /// </summary>
        public const string RegexGLS = "^[0-9]{9}$|^[0-9]{11}$|^(?!KI)[A-Z][A-Z][0-9]{9}$|^(?!7[7-8])[0-9]{12}$|^[A-Z][0-9]{10}$|^[A-Z]{2}[0-9]{7}-[0-9]{5}$|^GLS[0-9]{17}$|^[A-Z]{2}[0-9][A-Z][0-9]{6}$|^[0-9]{2}[A-Z]{3}[0-9]{3}$";
        public const string RegexGLSUS = "^GLS[0-9]{17}$";
        public const string RegexGLSItaly = "^[A-Z][A-Z][0-9]{9}$|^[A-Z][0-9]{10}$";
        public const string RegexGSO = "^[A-Z]{2}[0-9]{7}-[0-9]{5}$|^[A-Z]{2}[0-9][A-Z][0-9]{6}$";
        /// <summary>
        /// Exactly fourteen digits, identical to RegexDBSchenker.
        /// </summary>
        public const string RegexGLSNederland = "^[0-9]{14}$";
        /// <summary>
        /// Exactly nine digits.
        /// </summary>
        public const string RegexGLSSpain = "^[0-9]{9}$";
        /// <summary>
        /// Any twelve digits, identical to RegexCourierCenter.
        /// </summary>
        public const string RegexGo = "^[0-9]{12}$";
        /// <summary>
        /// Five letters, one digit and six letters, twelve characters, e.g. ABCDE1FGHIJK.
        /// </summary>
        public const string RegexGoBolt = "^[A-Z]{5}[0-9][A-Z]{6}$";
        /// <summary>
        /// Exactly eleven digits.
        /// </summary>
        public const string RegexGollog = "^[0-9]{11}$";
        /// <summary>
        /// Four digits, hyphen, four digits, hyphen, four letters, e.g. 1234-5678-ABCD.
        /// </summary>
        public const string RegexGoGoXpress = "^[0-9]{4}-[0-9]{4}-[A-Z]{4}$";
        /// <summary>
        /// GCX, two letters, ten digits and YQ, seventeen characters.
        /// </summary>
        public const string RegexGuangChi = @"^GCX[A-Z]{2}[0-9]{10}YQ$";
        /// <summary>
        /// HLCU, two letters and ten digits, sixteen characters.
        /// </summary>
        public const string RegexHapagLloyd = "^HLCU[A-Z]{2}[0-9]{10}$";
        /// <summary>
        /// AM-suffixed postal layout with leading letters R, A, E, M, V, C and L.
        /// </summary>
        public const string RegexHayPost = "^R[A-Z][0-9]{9}AM$|^A[A-Z][0-9]{9}AM$|^E[A-Z][0-9]{9}AM$|^M[A-Z][0-9]{9}AM$|^V[A-Z][0-9]{9}AM$|^C[A-Z][0-9]{9}AM$|^L[A-Z][0-9]{9}AM$";
        /// <summary>
        /// Overlapping numeric branches. 7712345678901 (thirteen digits starting 77) fails every
        /// branch, because only the last one allows thirteen digits and its lookahead rejects 77.
        /// 77123456789012 (fourteen digits) passes through the unguarded ^[0-9]{14}$ branch.
        /// </summary>
        public const string RegexHermes = "^[0-9]{16}$|^773[0-9]{11}$|^[0-9]{14}$|^H[0-9]{19}$|^(?!7[7-8])[0-9]{11,20}$";
        /// <summary>
        /// Exactly nineteen digits. RegexHermes accepts these too unless they start 77 or 78, so
        /// both labels usually appear together.
        /// </summary>
        public const string RegexHermes2Mann = "^[0-9]{19}$";
        public const string RegexHermesDE = "^773[0-9]{11}$|^[0-9]{14}$|^H[0-9]{19}$|^(?!7[7-8])[0-9]{11,20}$";
        /// <summary>
        /// Exactly eleven digits.
        /// </summary>
        public const string RegexHolland = "^[0-9]{11}$";
        /// <summary>
        /// HK-suffixed postal layout with leading letters R, A, E, V, C and L.
        /// </summary>
        public const string RegexHongKongPost = "^R[A-Z][0-9]{9}HK$|^A[A-Z][0-9]{9}HK$|^E[A-Z][0-9]{9}HK$|^V[A-Z][0-9]{9}HK$|^C[A-Z][0-9]{9}HK$|^L[A-Z][0-9]{9}HK$";
        public const string RegexHrvatskaPosta = "^R[A-Z][0-9]{9}HR$|^A[A-Z][0-9]{9}HR$|^E[A-Z][0-9]{9}HR$|^V[A-Z][0-9]{9}HR$|^C[A-Z][0-9]{9}HR$|^L[A-Z][0-9]{9}HR$|^B[A-Z][0-9]{9}HR$|^Z[A-Z][0-9]{9}HR|^P[A-Z][0-9]{9}HR$";
        /// <summary>
        /// HH, three letters, ten digits and two letters, seventeen characters.
        /// </summary>
        public const string RegexHuaHanLogistics = "^HH[A-Z]{3}[0-9]{10}[A-Z]{2}$";
        /// <summary>
        /// KQX and six digits. The three-letter branch of RegexTNT rejects the KQX prefix, so
        /// KQX123456 does not produce the TNT label.
        /// </summary>
        public const string RegexHunterExpress = "^KQX[0-9]{6}$";
        /// <summary>
        /// Exactly sixteen digits.
        /// </summary>
        public const string RegexIDSLogistik = "^[0-9]{16}$";
        /// <summary>
        /// KFY, two letters, ten digits and YQ, seventeen characters.
        /// </summary>
        public const string RegexIQuickFish = "^KFY[A-Z]{2}[0-9]{10}YQ$";
        /// <summary>
        /// Exactly thirteen digits.
        /// </summary>
        public const string RegexIllox = "^[0-9]{13}$";
        /// <summary>
        /// Exactly thirteen digits.
        /// </summary>
        public const string RegexIML = "^[0-9]{13}$";
        /// <summary>
        /// LNTO and ten digits, fourteen characters.
        /// </summary>
        public const string RegexIMXPostal = "^LNTO[0-9]{10}$";
        /// <summary>
        /// Twenty-four digits or eight digits.
        /// </summary>
        public const string RegexInPost = "^[0-9]{24}$|^[0-9]{8}$";
        public const string RegexInPostEs = "^[0-9]{8}$";
        /// <summary>
        /// INTLCM, a letter, then eight or nine digits, fifteen or sixteen characters in all.
        /// </summary>
        public const string RegexIntelcom = "^INTLCM[A-Z][0-9]{8}$|^INTLCM[A-Z][0-9]{9}$";
        /// <summary>
        /// GB and ten digits. RegexAramexAustralia also matches these, while RegexColisPrive and
        /// RegexFastwayAustralia turn GB away.
        /// </summary>
        public const string RegexInterparcel = "^GB[0-9]{10}$";
        /// <summary>
        /// IL-suffixed postal layout with leading letters R, A, E, V, C, L, B and Z, plus any eight
        /// digits.
        /// </summary>
        public const string RegexIsraelPost = "^R[A-Z][0-9]{9}IL$|^A[A-Z][0-9]{9}IL$|^E[A-Z][0-9]{9}IL$|^V[A-Z][0-9]{9}IL$|^C[A-Z][0-9]{9}IL$|^L[A-Z][0-9]{9}IL$|^B[A-Z][0-9]{9}IL$|^Z[A-Z][0-9]{9}IL$|^[0-9]{8}$";
        /// <summary>
        /// JP-suffixed postal layout with leading letters R, A, E, V, C and L.
        /// </summary>
        public const string RegexJapanPost = "^R[A-Z][0-9]{9}JP$|^A[A-Z][0-9]{9}JP$|^E[A-Z][0-9]{9}JP$|^V[A-Z][0-9]{9}JP$|^C[A-Z][0-9]{9}JP$|^L[A-Z][0-9]{9}JP$";
        public const string RegexJerseyPost = "^(?!CJSG)[A-Z]{6}[0-9]{8}$"; //CJSG Netherlands collides with this regex
        /// <summary>
        /// Exactly nine digits.
        /// </summary>
        public const string RegexJohnnyAirCargo = "^[0-9]{9}$";
        /// <summary>
        /// Exactly fifteen digits, identical to RegexDPDpt.
        /// </summary>
        public const string RegexJNE = "^[0-9]{15}$";
        /// <summary>
        /// Same twelve-digit, no-77/78 pattern as RegexDelhivery.
        /// </summary>
        public const string RegexJTExpress = "^(?!7[7-8])[0-9]{12}$";
        /// <summary>
        /// KR-suffixed postal layout with leading letters R, A, E, D, V, C and L.
        /// </summary>
        public const string RegexKoreaPost = "^R[A-Z][0-9]{9}KR$|^A[A-Z][0-9]{9}KR$|^E[A-Z][0-9]{9}KR$|^D[A-Z][0-9]{9}KR$|^V[A-Z][0-9]{9}KR$|^C[A-Z][0-9]{9}KR$|^L[A-Z][0-9]{9}KR$";
        /// <summary>
        /// Identical to RegexDAO365.
        /// </summary>
        public const string RegexKuhneNagel = "^(?!0034)[0-9]{20}$";
        /// <summary>
        /// KWT, two letters, ten digits and YQ, seventeen characters.
        /// </summary>
        public const string RegexKWTExpress = @"^KWT[A-Z]{2}[0-9]{10}YQ$";
        /// <summary>
        /// Three forms: LDLBUS and nine digits; LTN, eight digits, a letter and a digit; or LPR and
        /// seventeen to nineteen digits.
        /// </summary>
        public const string RegexLandmark = "^LDLBUS[0-9]{9}$|^LTN[0-9]{8}[A-Z][0-9]$|^LPR[0-9]{17,19}$";
        /// <summary>
        /// LAO, two letters, ten digits and two letters, seventeen characters.
        /// </summary>
        public const string RegexLaosPost = "^LAO[A-Z]{2}[0-9]{10}[A-Z]{2}$";
        /// <summary>
        /// FR-suffixed R, A and V postal branches, plus one digit, one letter and eleven digits,
        /// thirteen characters, e.g. 1A12345678901.
        /// </summary>
        public const string RegexLaPoste = "^R[A-Z][0-9]{9}FR$|^A[A-Z][0-9]{9}FR$|^V[A-Z][0-9]{9}FR$|^[0-9][A-Z][0-9]{11}$";
        /// <summary>
        /// LX and eight digits, or 1LS and twelve to eighteen letters or digits with an optional
        /// hyphen and single digit at the end, e.g. 1LSABC123456789-1.
        /// </summary>
        public const string RegexLaserShip = "^LX[0-9]{8}$|^1LS([0-9]|[A-Z]){12,18}(-[0-9])?$";
        /// <summary>
        /// LV-suffixed postal layout with leading letters R, A, E, M, V, C and L.
        /// </summary>
        public const string RegexLatvijasPastas = "^R[A-Z][0-9]{9}LV$|^A[A-Z][0-9]{9}LV$|^E[A-Z][0-9]{9}LV$|^M[A-Z][0-9]{9}LV$|^V[A-Z][0-9]{9}LV$|^C[A-Z][0-9]{9}LV$|^L[A-Z][0-9]{9}LV$";
        /// <summary>
        /// LZD, two letters and twelve digits, seventeen characters.
        /// </summary>
        public const string RegexLazada = "^LZD[A-Z]{2}[0-9]{12}$";
        /// <summary>
        /// Ten digits, or any twelve digits with no 77/78 lookahead.
        /// </summary>
        public const string RegexLBCExpress = "^[0-9]{10}$|^[0-9]{12}$";
        /// <summary>
        /// LDT, nine digits and two letters, fourteen characters.
        /// </summary>
        public const string RegexLDTGYL = "^LDT[0-9]{9}[A-Z]{2}$";
        public const string RegexLeopards = "^KI[0-9]{9}$|^[0-9]{9}$"; //messes with Gati regex when without KI
        /// <summary>
        /// Exactly sixteen digits.
        /// </summary>
        public const string RegexLTianExpress = "^[0-9]{16}$";
        /// <summary>
        /// LT-suffixed postal layout with leading letters R, A, E, M, V, C and L.
        /// </summary>
        public const string RegexLietuvosPastas = "^R[A-Z][0-9]{9}LT$|^A[A-Z][0-9]{9}LT$|^E[A-Z][0-9]{9}LT$|^M[A-Z][0-9]{9}LT$|^V[A-Z][0-9]{9}LT$|^C[A-Z][0-9]{9}LT$|^L[A-Z][0-9]{9}LT$";
        /// <summary>
        /// AM, nine digits and LO, thirteen characters.
        /// </summary>
        public const string RegexLoggi = "^AM[0-9]{9}LO$";
        /// <summary>
        /// DPT and six digits. The three-letter branch of RegexTNT rejects the DPT prefix, so
        /// DPT123456 does not produce the TNT label.
        /// </summary>
        public const string RegexLontexCargo = "^DPT[0-9]{6}$";
        /// <summary>
        /// Three letters, two digits, a letter, five digits and a letter, twelve characters, e.g.
        /// ABC12D34567E.
        /// </summary>
        public const string RegexLoomisExpress = "^[A-Z]{3}[0-9]{2}[A-Z][0-9]{5}[A-Z]$";
        /// <summary>
        /// DS and six digits.
        /// </summary>
        public const string RegexLSO = "^DS[0-9]{6}$";
        /// <summary>
        /// The literal 020 followed by a hyphen or a slash, then eight digits, e.g. 020/12345678.
        /// </summary>
        public const string RegexLufthansa = "^020-[0-9]{8}$|^020/[0-9]{8}$";
        /// <summary>
        /// LU-suffixed postal layout with leading letters R, A, E, M, V, C and L, plus 23W and
        /// seven digits.
        /// </summary>
        public const string RegexLuxembourgPost = "^R[A-Z][0-9]{9}LU$|^A[A-Z][0-9]{9}LU$|^E[A-Z][0-9]{9}LU$|^M[A-Z][0-9]{9}LU$|^V[A-Z][0-9]{9}LU$|^C[A-Z][0-9]{9}LU$|^L[A-Z][0-9]{9}LU$|^23W[0-9]{7}$";
        /// <summary>
        /// Exactly seven digits.
        /// </summary>
        public const string RegexLynden = "^[0-9]{7}$";
        /// <summary>
        /// HU-suffixed postal layout with leading letters R, A, E, M, V, C and L.
        /// </summary>
        public const string RegexMagyarPosta = "^R[A-Z][0-9]{9}HU$|^A[A-Z][0-9]{9}HU$|^E[A-Z][0-9]{9}HU$|^M[A-Z][0-9]{9}HU$|^V[A-Z][0-9]{9}HU$|^C[A-Z][0-9]{9}HU$|^L[A-Z][0-9]{9}HU$";
        /// <summary>
        /// MMX, two letters, nine digits and one letter, fifteen characters.
        /// </summary>
        public const string RegexMailAmericas = "^MMX[A-Z]{2}[0-9]{9}[A-Z]$";
        /// <summary>
        /// MFW and eight digits.
        /// </summary>
        public const string RegexMainFreight = "^MFW[0-9]{8}$";
        /// <summary>
        /// Exactly seven digits.
        /// </summary>
        public const string RegexMasKargo = "^[0-9]{7}$";
        /// <summary>
        /// MA and nineteen digits, or MH, nine digits and FI. RegexPosti excludes the MH prefix
        /// from its M branch, so MH123456789FI yields this label only.
        /// </summary>
        public const string RegexMatkahuolto = "^MA[0-9]{19}$|^MH[0-9]{9}FI$";
        /// <summary>
        /// Three letters and ten digits, thirteen characters. The three-letter branch of RegexTNT
        /// also accepts ABC1234567890, since ten digits lie within its six-to-thirteen range.
        /// </summary>
        public const string RegexMeest = "^[A-Z]{3}[0-9]{10}$";
        /// <summary>
        /// MX, three letters, ten digits and YQ, seventeen characters.
        /// </summary>
        public const string RegexMiusonExpress = @"^MX[A-Z]{3}[0-9]{10}YQ$";
        /// <summary>
        /// Seven to nine digits, or twenty-six digits not starting 92 to 95.
        /// </summary>
        public const string RegexMondialRelay = "^[0-9]{7,9}$|^(?!9[2-5])[0-9]{26}$";
        /// <summary>
        /// Same twelve-digit, no-77/78 pattern as RegexDelhivery.
        /// </summary>
        public const string RegexMRW = "^(?!7[7-8])[0-9]{12}$";
        public const string RegexMSC = "^MEDULA[0-9]{6}$"; //old: MSC0025217
        /// <summary>
        /// Four digits, a slash and eight digits, e.g. 1234/12345678. The C# literal holds \/,
        /// which the regex reads as a literal slash.
        /// </summary>
        public const string RegexNacex = "^[0-9]{4}\\/[0-9]{8}$";
        /// <summary>
        /// Exactly eight digits.
        /// </summary>
        public const string RegexNaqelExpress = "^[0-9]{8}$";
        /// <summary>
        /// Exactly nine digits.
        /// </summary>
        public const string RegexNationex = "^[0-9]{9}$";
        /// <summary>
        /// STC, two letters and ten to fifteen digits.
        /// </summary>
        public const string RegexNexive = "^STC[A-Z]{2}[0-9]{10,15}$";
        /// <summary>
        /// Twenty-two digits not starting 92 to 95, the prefixes that RegexUSPS lists in its
        /// twenty-two-digit branches.
        /// </summary>
        public const string RegexNewgistics = "^(?!9[2-5])[0-9]{22}$";
        /// <summary>
        /// NZ-suffixed postal layout with leading letters R, A, E, D, V, C and L, plus ten digits
        /// and the shared LX…CN branch.
        /// </summary>
        public const string RegexNewZealandPost = "^R[A-Z][0-9]{9}NZ$|^A[A-Z][0-9]{9}NZ$|^E[A-Z][0-9]{9}NZ$|^D[A-Z][0-9]{9}NZ$|^V[A-Z][0-9]{9}NZ$|^C[A-Z][0-9]{9}NZ$|^L[A-Z][0-9]{9}NZ$|^[0-9]{10}$|^LX[0-9]{9}CN$";
        /// <summary>
        /// SHP, six digits and eight letters or digits, seventeen characters.
        /// </summary>
        public const string RegexNinjaVanPH = "^SHP[0-9]{6}([0-9]|[A-Z]){8}$";
        /// <summary>
        /// NVSG, five letters and nine digits, eighteen characters.
        /// </summary>
        public const string RegexNinjaVanSG = "^NVSG[A-Z]{5}[0-9]{9}$";
        /// <summary>
        /// Three letters and twelve digits, fifteen characters, which the three-letter branch of
        /// RegexTNT also accepts.
        /// </summary>
        public const string RegexNorks = "^[A-Z]{3}[0-9]{12}$";
        /// <summary>
        /// Exactly eleven digits.
        /// </summary>
        public const string RegexOldDominion = "^[0-9]{11}$";
        /// <summary>
        /// Exactly eleven digits.
        /// </summary>
        public const string RegexOCSWorldwide = "^[0-9]{11}$";
        /// <summary>
        /// Two letters, nine digits and OM, thirteen characters.
        /// </summary>
        public const string RegexOmanPost = "^[A-Z]{2}[0-9]{9}OM$";
        public const string RegexOnTrac = "^C123[0-9]{11}$|^C[0-9]{14}$";
        /// <summary>
        /// OPT and fourteen digits, seventeen characters.
        /// </summary>
        public const string RegexOptima = "^OPT[0-9]{14}$";
        /// <summary>
        /// Two letters, twenty-three digits and three letters or digits, twenty-eight characters.
        /// </summary>
        public const string RegexOrangeConnex = "^[A-Z]{2}[0-9]{23}([0-9]|[A-Z]){3}$";
        /// <summary>
        /// Identical to RegexNewgistics.
        /// </summary>
        public const string RegexOSMWorldwide = "^(?!9[2-5])[0-9]{22}$";
        /// <summary>
        /// Exactly eighteen digits, identical to RegexASM.
        /// </summary>
        public const string RegexPaack = "^[0-9]{18}$";
        /// <summary>
        /// IT and eighteen letters or digits, twenty characters.
        /// </summary>
        public const string RegexPacklink = "^IT([A-Z]|[0-9]){18}$";
        /// <summary>
        /// Exactly twenty digits with no lookahead, so values starting 0034 match here as well as
        /// in RegexDHL.
        /// </summary>
        public const string RegexPackliPunkt = "^[0-9]{20}$";
        /// <summary>
        /// Exactly thirteen digits.
        /// </summary>
        public const string RegexPaczkawRuchu = "^[0-9]{13}$";
        /// <summary>
        /// Two letters, sixteen digits and two letters, twenty characters, the same as the second
        /// branch of RegexCainiao.
        /// </summary>
        public const string RegexPakTrac = "^[A-Z]{2}[0-9]{16}[A-Z]{2}$";
        /// <summary>
        /// IT and ten digits. RegexAramexAustralia, RegexColisPrive and RegexFastwayAustralia also
        /// accept these, because IT is not GB.
        /// </summary>
        public const string RegexPallexItalia = "^IT[0-9]{10}$";
        /// <summary>
        /// Exactly eleven digits.
        /// </summary>
        public const string RegexPaquetexpress = "^[0-9]{11}$";
        /// <summary>
        /// 35 followed by twelve digits, fourteen characters in all, so the plain fourteen-digit
        /// patterns also accept these values.
        /// </summary>
        public const string RegexPanAsia = "^35[0-9]{12}$";
        /// <summary>
        /// P2G and eight to ten digits.
        /// </summary>
        public const string RegexParcel2Go = "^P2G[0-9]{8,10}$";
        /// <summary>
        /// Nine listed two-letter prefixes with seven digits; four letters, seven digits and GB; or
        /// P, three letters and ten digits. For example ML1234567 and PABC1234567890.
        /// </summary>
        public const string RegexParcelForce = "^ML[0-9]{7}$|^UD[0-9]{7}$|^UF[0-9]{7}$|^AH[0-9]{7}$|^UG[0-9]{7}$|^UH[0-9]{7}$|^TF[0-9]{7}$|^TG[0-9]{7}$|^TY[0-9]{7}$|^[A-Z]{4}[0-9]{7}GB$|^P[A-Z]{3}[0-9]{10}$";
        /// <summary>
        /// One letter, two digits, three letters and ten digits, sixteen characters.
        /// </summary>
        public const string RegexParcelHero = "^[A-Z][0-9]{2}[A-Z]{3}[0-9]{10}$";
        public const string RegexPassMyParcel = "^PS([0-9|A-Z]){9}$";
        /// <summary>
        /// PG, ten digits and two letters, fourteen characters.
        /// </summary>
        public const string RegexPassport = "^PG[0-9]{10}[A-Z]{2}$";
        /// <summary>
        /// 400 followed by thirteen digits, sixteen characters, so sixteen-digit patterns also
        /// accept these values.
        /// </summary>
        public const string RegexPCFCorp = "^400[0-9]{13}$";
        /// <summary>
        /// NEXAU, ten digits and two letters, seventeen characters.
        /// </summary>
        public const string RegexPFLogistics = "^NEXAU[0-9]{10}[A-Z]{2}$";
        /// <summary>
        /// PH-suffixed postal layout with leading letters R, A, E, V, C and L, plus twenty-nine
        /// digits.
        /// </summary>
        public const string RegexPhilPost = "^R[A-Z][0-9]{9}PH$|^A[A-Z][0-9]{9}PH$|^E[A-Z][0-9]{9}PH$|^V[A-Z][0-9]{9}PH$|^C[A-Z][0-9]{9}PH$|^L[A-Z][0-9]{9}PH$|^[0-9]{29}$";
        /// <summary>
        /// PA and ten digits; the two-letter, ten-digit patterns such as RegexAramexAustralia also
        /// accept these.
        /// </summary>
        public const string RegexPiggyShip = "^PA[0-9]{10}$";
        /// <summary>
        /// Exactly nine digits.
        /// </summary>
        public const string RegexPilot = "^[0-9]{9}$";
        /// <summary>
        /// UPA, two letters and fifteen digits (twenty characters), or PB, three letters and nine
        /// digits (fourteen characters).
        /// </summary>
        public const string RegexPitneyBowes = "^UPA[A-Z]{2}[0-9]{15}$|^PB[A-Z]{3}[0-9]{9}$";
        public const string RegexPlanzerPaket = "^[0-9]{5}.[0-9]{10}$";
        /// <summary>
        /// The first branch takes 00 and then seventeen or eighteen digits, nineteen or twenty
        /// characters, unless the digits after 00 are 34. So 0012345678901234567 matches and
        /// 00341234567890123456 is left to RegexDHL. The PL-suffixed postal branches and PX plus
        /// ten digits follow.
        /// </summary>
        public const string RegexPocztaPolska = "^00(?!34)[0-9]{17,18}$|^R[A-Z][0-9]{9}PL$|^E[A-Z][0-9]{9}PL$|^A[A-Z][0-9]{9}PL$|^C[A-Z][0-9]{9}PL$|^V[A-Z][0-9]{9}PL$|^L[A-Z][0-9]{9}PL$|^PX[0-9]{10}$";
        /// <summary>
        /// MY-suffixed postal layout with leading letters R, A, E, V, C and L, plus SY, three
        /// letters and eight digits. SYBAX12345678 matches that branch and also RegexSytrack.
        /// </summary>
        public const string RegexPosMalaysia = "^R[A-Z][0-9]{9}MY$|^A[A-Z][0-9]{9}MY$|^E[A-Z][0-9]{9}MY$|^V[A-Z][0-9]{9}MY$|^C[A-Z][0-9]{9}MY$|^L[A-Z][0-9]{9}MY$|^SY[A-Z]{3}[0-9]{8}$";
        /// <summary>
        /// PPLUS and eight digits.
        /// </summary>
        public const string RegexPostaPlus = "^PPLUS[0-9]{8}$";
        /// <summary>
        /// D, eleven letters or digits and one of RR, CC, AS or AR, fourteen characters. The rest
        /// are MD-suffixed C, E, H, R and V postal branches.
        /// </summary>
        public const string RegexPostaMoldovei = "^D([A-Z]|[0-9]){11}RR$|^D([A-Z]|[0-9]){11}CC$|^D([A-Z]|[0-9]){11}AS$|^D([A-Z]|[0-9]){11}AR$|^C[A-Z][0-9]{9}MD$|^E[A-Z][0-9]{9}MD$|^H[A-Z][0-9]{9}MD$|^R[A-Z][0-9]{9}MD$|^V[A-Z][0-9]{9}MD$";
        /// <summary>
        /// SI-suffixed postal layout with leading letters R, A, E, X, K, Z, V, C and L.
        /// </summary>
        public const string RegexPostaSlovenije = "^R[A-Z][0-9]{9}SI$|^A[A-Z][0-9]{9}SI$|^E[A-Z][0-9]{9}SI$|^X[A-Z][0-9]{9}SI$|^K[A-Z][0-9]{9}SI$|^Z[A-Z][0-9]{9}SI$|^V[A-Z][0-9]{9}SI$|^C[A-Z][0-9]{9}SI$|^L[A-Z][0-9]{9}SI$";
        /// <summary>
        /// SK-suffixed postal layout with the same leading letters as RegexPostaSlovenije.
        /// </summary>
        public const string RegexPostaSlovenska = "^R[A-Z][0-9]{9}SK$|^A[A-Z][0-9]{9}SK$|^E[A-Z][0-9]{9}SK$|^X[A-Z][0-9]{9}SK$|^K[A-Z][0-9]{9}SK$|^Z[A-Z][0-9]{9}SK$|^V[A-Z][0-9]{9}SK$|^C[A-Z][0-9]{9}SK$|^L[A-Z][0-9]{9}SK$";
        /// <summary>
        /// IT-suffixed postal branches with leading letters A, E, X, K, Z, V, C and L. A 285 branch
        /// takes three digits, a letter and six digits, e.g. 285123A123456, which RegexTWSExpress
        /// excludes through its (?!285) lookahead.
        /// </summary>
        public const string RegexPosteItaliane = "^A[A-Z][0-9]{9}IT$|^E[A-Z][0-9]{9}IT$|^X[A-Z][0-9]{9}IT$|^K[A-Z][0-9]{9}IT$|^Z[A-Z][0-9]{9}IT$|^V[A-Z][0-9]{9}IT$|^C[A-Z][0-9]{9}IT$|^L[A-Z][0-9]{9}IT$|^285[0-9]{3}[A-Z][0-9]{6}$";
        /// <summary>
        /// NO-suffixed postal layout with leading letters R, A, E, X, K, Z, V, C and L, plus
        /// eighteen digits.
        /// </summary>
        public const string RegexPostenNorge = "^R[A-Z][0-9]{9}NO$|^A[A-Z][0-9]{9}NO$|^E[A-Z][0-9]{9}NO$|^X[A-Z][0-9]{9}NO$|^K[A-Z][0-9]{9}NO$|^Z[A-Z][0-9]{9}NO$|^V[A-Z][0-9]{9}NO$|^C[A-Z][0-9]{9}NO$|^L[A-Z][0-9]{9}NO$|^[0-9]{18}$";
        /// <summary>
        /// FI-suffixed postal branches; the M branch skips MH so RegexMatkahuolto keeps that
        /// prefix. MX, a letter, nine digits and XX is another branch, and JJFI plus one letter or
        /// digit and nine to sixteen digits is the last.
        /// </summary>
        public const string RegexPosti = "^R[A-Z][0-9]{9}FI$|^A[A-Z][0-9]{9}FI$|^E[A-Z][0-9]{9}FI$|^(?!MH)M[A-Z][0-9]{9}FI$|^V[A-Z][0-9]{9}FI$|^C[A-Z][0-9]{9}FI$|^L[A-Z][0-9]{9}FI$|^MX[A-Z][0-9]{9}XX$|^JJFI([A-Z]|[0-9])[0-9]{9,16}$";
        /// <summary>
        /// IN-suffixed postal layout with leading letters R, A, E, V, C and L. RegexSpeedPost has
        /// the same six branches, so each match here also gives that label.
        /// </summary>
        public const string RegexPostIndia = "^R[A-Z][0-9]{9}IN$|^A[A-Z][0-9]{9}IN$|^E[A-Z][0-9]{9}IN$|^V[A-Z][0-9]{9}IN$|^C[A-Z][0-9]{9}IN$|^L[A-Z][0-9]{9}IN$";
        /// <summary>
        /// IR-suffixed postal layout with leading letters R, A, E, V, C and L, plus twenty-four
        /// digits.
        /// </summary>
        public const string RegexPostIran = "^R[A-Z][0-9]{9}IR$|^A[A-Z][0-9]{9}IR$|^E[A-Z][0-9]{9}IR$|^V[A-Z][0-9]{9}IR$|^C[A-Z][0-9]{9}IR$|^L[A-Z][0-9]{9}IR$|^[0-9]{24}$";
        /// <summary>
        /// 3S, KB or CD with four letters and seven to nine digits, or two letters, nine digits and
        /// NL.
        /// </summary>
        public const string RegexPostNL = "^3S[A-Z]{4}[0-9]{7,9}$|^KB[A-Z]{4}[0-9]{7,9}$|^CD[A-Z]{4}[0-9]{7,9}$|^[A-Z]{2}[0-9]{9}NL$";
        public const string RegexPostNLInternational = "^[A-Z]{2}[0-9]{9}NL$";
        /// <summary>
        /// SE-suffixed postal branches, eleven digits and SE, the shared LX…CN branch, and twenty
        /// digits not beginning 0034.
        /// </summary>
        public const string RegexPostNord = "^R[A-Z][0-9]{9}SE$|^A[A-Z][0-9]{9}SE$|^E[A-Z][0-9]{9}SE$|^U[A-Z][0-9]{9}SE$|^V[A-Z][0-9]{9}SE$|^C[A-Z][0-9]{9}SE$|^L[A-Z][0-9]{9}SE$|^[0-9]{11}SE$|^LX[0-9]{9}CN$|^(?!0034)[0-9]{20}$";
        /// <summary>
        /// RS-suffixed postal layout with leading letters R, A, E, U, V, C and L.
        /// </summary>
        public const string RegexPostSerbia = "^R[A-Z][0-9]{9}RS$|^A[A-Z][0-9]{9}RS$|^E[A-Z][0-9]{9}RS$|^U[A-Z][0-9]{9}RS$|^V[A-Z][0-9]{9}RS$|^C[A-Z][0-9]{9}RS$|^L[A-Z][0-9]{9}RS$";
        /// <summary>
        /// Exactly fourteen digits.
        /// </summary>
        public const string RegexPrimeTime = "^[0-9]{14}$";
        /// <summary>
        /// TR-suffixed postal layout with leading letters R, A, E, V, C, L, B and Z.
        /// </summary>
        public const string RegexPTT = "^R[A-Z][0-9]{9}TR$|^A[A-Z][0-9]{9}TR$|^E[A-Z][0-9]{9}TR$|^V[A-Z][0-9]{9}TR$|^C[A-Z][0-9]{9}TR$|^L[A-Z][0-9]{9}TR$|^B[A-Z][0-9]{9}TR$|^Z[A-Z][0-9]{9}TR$";
        /// <summary>
        /// Twelve digits not starting 77 or 78; eleven digits; or three letters and nine digits.
        /// RegexTNT's three-letter branch also accepts that last shape.
        /// </summary>
        public const string RegexPurolator = "^(?!7[7-8])[0-9]{12}$|^[0-9]{11}$|^[A-Z]{3}[0-9]{9}$";
        /// <summary>
        /// Exactly sixteen digits.
        /// </summary>
        public const string RegexPuroPost = "^[0-9]{16}$";
        /// <summary>
        /// The literal prefix 157- and eight digits.
        /// </summary>
        public const string RegexQatarAirways = "^157-[0-9]{8}$";
        /// <summary>
        /// LM and eight digits, which the two-letter branch of RegexTNT also accepts.
        /// </summary>
        public const string RegexRaben = "^LM[0-9]{8}$";
        /// <summary>
        /// Exactly nine digits.
        /// </summary>
        public const string RegexRedyser = @"^[0-9]{9}$";
        /// <summary>
        /// AM and twelve digits, fourteen characters.
        /// </summary>
        public const string RegexRelaisColis = "^AM[0-9]{12}$";
        /// <summary>
        /// Ten or fourteen digits.
        /// </summary>
        public const string RegexRincos = "^[0-9]{10}$|^[0-9]{14}$";
        /// <summary>
        /// One letter and nine digits, ten characters.
        /// </summary>
        public const string RegexRLCarriers = "^[A-Z][0-9]{9}$";
        /// <summary>
        /// Exactly nine digits.
        /// </summary>
        public const string RegexRoadrunnerFreight = "^[0-9]{9}$";
        public const string RegexRoyalMail = "^R[A-Z][0-9]{9}GB$|^A[A-Z][0-9]{9}GB$|^B[A-Z][0-9]{9}GB$|^J[A-Z][0-9]{9}GB$|^S[A-Z][0-9]{9}GB$|^V[A-Z][0-9]{9}GB$|^A[A-Z][0-9]{9}GB$|^F[A-Z][0-9]{9}GB$|^K[A-Z][0-9]{9}GB$|^Z[A-Z][0-9]{9}GB$|^E[A-Z][0-9]{9}GB$|^C[A-Z][0-9]{9}GB$|^L[A-Z][0-9]{9}GB$|^LX[0-9]{9}CN$";
        /// <summary>
        /// Exactly fifteen digits.
        /// </summary>
        public const string RegexRoyalShipments = "^[0-9]{15}$";
        /// <summary>
        /// RU-suffixed postal branches, fourteen digits, and LQ or LM with nine digits and CN. The
        /// L branches of RegexChinaEMS and RegexChinaPost accept those last two as well.
        /// </summary>
        public const string RegexRussianPost = "^R[A-Z][0-9]{9}RU$|^A[A-Z][0-9]{9}RU$|^E[A-Z][0-9]{9}RU$|^P[A-Z][0-9]{9}RU$|^V[A-Z][0-9]{9}RU$|^C[A-Z][0-9]{9}RU$|^L[A-Z][0-9]{9}RU$|^[0-9]{14}$|^LQ[0-9]{9}CN$|^LM[0-9]{9}CN$";
        /// <summary>
        /// Same twelve-digit, no-77/78 pattern as RegexDelhivery.
        /// </summary>
        public const string RegexSaia = "^(?!7[7-8])[0-9]{12}$";
        /// <summary>
        /// Same twelve-digit, no-77/78 pattern as RegexDelhivery.
        /// </summary>
        public const string RegexSagawa = "^(?!7[7-8])[0-9]{12}$";
        /// <summary>
        /// Exactly eleven digits.
        /// </summary>
        public const string RegexSaudiaCargo = "^[0-9]{11}$";
        public const string RegexSaudiPost = "^R[A-Z][0-9]{9}AR$|^A[A-Z][0-9]{9}AR$|^E[A-Z][0-9]{9}AR$|^P[A-Z][0-9]{9}AR$|^V[A-Z][0-9]{9}AR$|^C[A-Z][0-9]{9}AR$|^L[A-Z][0-9]{9}AR|^R[A-Z][0-9]{9}SA$|^A[A-Z][0-9]{9}SA$|^E[A-Z][0-9]{9}SA$|^P[A-Z][0-9]{9}SA$|^V[A-Z][0-9]{9}SA$|^C[A-Z][0-9]{9}SA$|^L[A-Z][0-9]{9}SA$";
        /// <summary>
        /// Eight digits, a hyphen and one digit, e.g. 12345678-9.
        /// </summary>
        public const string RegexSefl = "^[0-9]{8}-[0-9]$";
        /// <summary>
        /// Same twelve-digit, no-77/78 pattern as RegexDelhivery.
        /// </summary>
        public const string RegexSending = "^(?!7[7-8])[0-9]{12}$";
        /// <summary>
        /// S and five letters or digits, six characters.
        /// </summary>
        public const string RegexSendle = "^S([A-Z]|[0-9]){5}$";
        /// <summary>
        /// ZN and eleven letters or digits, thirteen characters.
        /// </summary>
        public const string RegexSendX = "^ZN([A-Z]|[0-9]){11}$";
        /// <summary>
        /// Two, four and four letters or digits separated by hyphens (e.g. AB-12CD-34EF), or REC
        /// and twelve letters or digits.
        /// </summary>
        public const string RegexSeur = @"^([A-Z]|[0-9]){2}-([A-Z]|[0-9]){4}-([A-Z]|[0-9]){4}$|^REC([0-9]|[A-Z]){12}$";
        public const string RegexSeurRMT = "^REC([0-9]|[A-Z]){12}$";
        /// <summary>
        /// SFC and sixteen letters or digits, nineteen characters.
        /// </summary>
        public const string RegexSFC = "^SFC([A-Z]|[0-9]){16}$";
        /// <summary>
        /// Twelve digits not starting 77 or 78, or SF and thirteen digits; the second branch equals
        /// RegexSFExpressInternational.
        /// </summary>
        public const string RegexSFExpress = "^(?!7[7-8])[0-9]{12}$|^SF[0-9]{13}$";
        /// <summary>
        /// SF and thirteen digits, e.g. SF1234567890123; RegexSFExpress also accepts this.
        /// </summary>
        public const string RegexSFExpressInternational = "^SF[0-9]{13}$";
        public const string RegexShadowFax = "^SF([A-Z|0-9]){9}$";
        public const string RegexShopeeXpress = "^PH[0-9]{11,12}[A-Z]$|SPEPH[0-9]{12}$";
        /// <summary>
        /// SG-suffixed R, A and V postal branches; XR or XC plus eleven digits; the shared LX…CN
        /// branch; and P plus twelve digits.
        /// </summary>
        public const string RegexSingaporePost = "^R[A-Z][0-9]{9}SG$|^A[A-Z][0-9]{9}SG$|^V[A-Z][0-9]{9}SG$|^XR[0-9]{11}$|^XC[0-9]{11}$|^LX[0-9]{9}CN$|^P[0-9]{12}$";
        /// <summary>
        /// Twelve digits not starting 77 or 78, or thirteen digits.
        /// </summary>
        public const string RegexShreeMaruti = "^(?!7[7-8])[0-9]{12}$|^[0-9]{13}$";
        /// <summary>
        /// Same twelve-digit, no-77/78 pattern as RegexDelhivery.
        /// </summary>
        public const string RegexShreeTirupati = "^(?!7[7-8])[0-9]{12}$";
        /// <summary>
        /// The literal prefix 618- and eight digits.
        /// </summary>
        public const string RegexSIACargo = "^618-[0-9]{8}$";
        /// <summary>
        /// Exactly nine digits.
        /// </summary>
        public const string RegexSkyKing = "^[0-9]{9}$";
        /// <summary>
        /// Same twelve-digit, no-77/78 pattern as RegexDelhivery.
        /// </summary>
        public const string RegexSMSA = "^(?!7[7-8])[0-9]{12}$";
        /// <summary>
        /// SP and eighteen digits, twenty characters.
        /// </summary>
        public const string RegexSpeeDee = "^SP[0-9]{18}$";
        /// <summary>
        /// Two letters, nine digits and a letter, twelve characters.
        /// </summary>
        public const string RegexSpeedAF = "^[A-Z]{2}[0-9]{9}[A-Z]$";
        /// <summary>
        /// Same twelve-digit, no-77/78 pattern as RegexDelhivery.
        /// </summary>
        public const string RegexSpeedex = "^(?!7[7-8])[0-9]{12}$";
        /// <summary>
        /// IN-suffixed postal branches like RegexPostIndia, plus E and L branches ending in SG.
        /// </summary>
        public const string RegexSpeedPost = "^R[A-Z][0-9]{9}IN$|^A[A-Z][0-9]{9}IN$|^E[A-Z][0-9]{9}IN$|^V[A-Z][0-9]{9}IN$|^C[A-Z][0-9]{9}IN$|^L[A-Z][0-9]{9}IN$|^E[A-Z][0-9]{9}SG$|^L[A-Z][0-9]{9}SG$";
        public const string RegexSpeedX = "^SPX([A-Z}|[0-9]){4}[0-9]{11}$";
        /// <summary>
        /// Exactly eleven digits.
        /// </summary>
        public const string RegexSpeedybg = "^[0-9]{11}$";
        /// <summary>
        /// FSTE, six digits and four letters, fourteen characters.
        /// </summary>
        public const string RegexStallionExpress = "^FSTE[0-9]{6}[A-Z]{4}$";
        /// <summary>
        /// Exactly eight digits.
        /// </summary>
        public const string RegexStarTrack = "^[0-9]{8}$";
        /// <summary>
        /// S and twelve digits, thirteen characters.
        /// </summary>
        public const string RegexStone3PL = "^S[0-9]{12}$";
        /// <summary>
        /// Exactly ten digits.
        /// </summary>
        public const string RegexSuzhan = "^[0-9]{10}$";
        /// <summary>
        /// CH-suffixed postal layout with leading letters R, A, E, V, C and L, plus 9 followed by
        /// seventeen digits.
        /// </summary>
        public const string RegexSwissPost = "^R[A-Z][0-9]{9}CH$|^A[A-Z][0-9]{9}CH$|^E[A-Z][0-9]{9}CH$|^V[A-Z][0-9]{9}CH$|^C[A-Z][0-9]{9}CH$|^L[A-Z][0-9]{9}CH$|^9[0-9]{17}$";
        /// <summary>
        /// Identical to RegexDAO365.
        /// </summary>
        public const string RegexSwissPostCargo = "^(?!0034)[0-9]{20}$";
        /// <summary>
        /// Three thirteen-character forms: SYBA, a letter and eight digits; SY, two letters and
        /// nine digits; or SY and eleven digits. The first form also matches RegexPosMalaysia's SY
        /// branch.
        /// </summary>
        public const string RegexSytrack = "^SYBA[A-Z][0-9]{8}$|^SY[A-Z]{2}[0-9]{9}$|^SY[0-9]{11}$";
        /// <summary>
        /// QBS, nine digits and CD, fourteen characters.
        /// </summary>
        public const string RegexSzQingbei = "^QBS[0-9]{9}CD$";
        /// <summary>
        /// PBAA and nine digits, thirteen characters.
        /// </summary>
        public const string RegexTaiwanPost = "^PBAA[0-9]{9}$";
        /// <summary>
        /// Exactly ten digits.
        /// </summary>
        public const string RegexTaxydromiki = "^[0-9]{10}$";
        /// <summary>
        /// Exactly ten digits.
        /// </summary>
        public const string RegexTCS = "^[0-9]{10}$";
        /// <summary>
        /// 9999 and eight digits, twelve characters, so the twelve-digit patterns also accept these
        /// values.
        /// </summary>
        public const string RegexTDN = "^9999[0-9]{8}$";
        /// <summary>
        /// M, three letters and six digits, ten characters. MABC123456 also satisfies
        /// RegexChitChatsExpress.
        /// </summary>
        public const string RegexTeamGlobalExpress = "^M[A-Z]{3}[0-9]{6}$";
        /// <summary>
        /// CN, two letters and eleven digits, the same as a branch of RegexCainiao.
        /// </summary>
        public const string RegexTechMox = "^CN[A-Z]{2}[0-9]{11}$";
        /// <summary>
        /// OZWOPT and four digits.
        /// </summary>
        public const string RegexTFMXpress = "^OZWOPT[0-9]{4}$";
        /// <summary>
        /// TH-suffixed postal layout with leading letters R, A, E, V, C and L.
        /// </summary>
        public const string RegexThailandPost = "^R[A-Z][0-9]{9}TH$|^A[A-Z][0-9]{9}TH$|^E[A-Z][0-9]{9}TH$|^V[A-Z][0-9]{9}TH$|^C[A-Z][0-9]{9}TH$|^L[A-Z][0-9]{9}TH$";
        /// <summary>
        /// XY, three letters, ten digits and YQ, seventeen characters.
        /// </summary>
        public const string RegexTianma = @"^XY[A-Z]{3}[0-9]{10}YQ$";
        /// <summary>
        /// Three letters, the literal TIG and five digits, eleven characters.
        /// </summary>
        public const string RegexTIG = "^[A-Z]{3}TIG[0-9]{5}$";
        /// <summary>
        /// Ten digits, or twenty-two digits not starting 92 to 95.
        /// </summary>
        public const string RegexTipsa = "^[0-9]{10}$|^(?!9[2-5])[0-9]{22}$";
        /// <summary>
        /// Nine digits; G, a letter, nine digits and WW; three letters and six to thirteen digits
        /// unless the prefix is UBY, DPT or KQX; or two letters and eight or nine digits. The
        /// chained lookaheads each test the start, so all three must fail to match.
        /// </summary>
        public const string RegexTNT = "^[0-9]{9}$|^G[A-Z][0-9]{9}WW$|^(?!UBY)(?!DPT)(?!KQX)[A-Z]{3}[0-9]{6,13}$|^[A-Z]{2}[0-9]{8,9}$";
        public const string RegexTNTref = "^(?!UBY)(?!DPT)(?!KQX)[A-Z]{3}[0-9]{6,13}$";
        public const string RegexTNTit = "^[A-Z]{2}[0-9]{8,9}$";
        /// <summary>
        /// Nine or sixteen digits.
        /// </summary>
        public const string RegexTNTfr = "^[0-9]{9}$|^[0-9]{16}$";
        /// <summary>
        /// TO-suffixed postal layout with leading letters R, A, E, V, C and L.
        /// </summary>
        public const string RegexTongaPost = "^R[A-Z][0-9]{9}TO$|^A[A-Z][0-9]{9}TO$|^E[A-Z][0-9]{9}TO$|^V[A-Z][0-9]{9}TO$|^C[A-Z][0-9]{9}TO$|^L[A-Z][0-9]{9}TO$";
        /// <summary>
        /// TY, three letters, ten digits and YQ, seventeen characters.
        /// </summary>
        public const string RegexTopyou = "^TY[A-Z]{3}[0-9]{10}YQ$";
        /// <summary>
        /// Exactly ten digits.
        /// </summary>
        public const string RegexTrackon = "^[0-9]{10}$";
        /// <summary>
        /// T and seventeen digits, eighteen characters.
        /// </summary>
        public const string RegexTransMission = "^T[0-9]{17}$";
        /// <summary>
        /// Twenty-four or ten digits.
        /// </summary>
        public const string RegexTransOFlex = "^[0-9]{24}$|^[0-9]{10}$";
        /// <summary>
        /// The literal prefix 235- and eight digits.
        /// </summary>
        public const string RegexTurkishAirlines = "^235-[0-9]{8}$";
        /// <summary>
        /// Six digits, a letter and six digits, unless the value starts 285 (a shape
        /// RegexPosteItaliane owns); or nine digits.
        /// </summary>
        public const string RegexTWSExpress = "^(?!285)[0-9]{6}[A-Z]{1}[0-9]{6}$|^[0-9]{9}$";
        /// <summary>
        /// 1Z and sixteen letters or digits (e.g. 1ZAB12CD3456789012); twelve digits not starting
        /// 77 or 78; T and ten digits; nine digits; MI and seven to twenty-eight digits; or 801 and
        /// fifteen digits.
        /// </summary>
        public const string RegexUPS = "^1Z([A-Z]|[0-9]){16}$|^(?!7[7-8])[0-9]{12}$|^T[0-9]{10}$|^[0-9]{9}$|^MI[0-9]{6}[0-9]{1,22}$|^801[0-9]{15}$";
        /// <summary>
        /// Exactly fourteen digits.
        /// </summary>
        public const string RegexUKMail = "^[0-9]{14}$";
        /// <summary>
        /// Exactly sixteen digits.
        /// </summary>
        public const string RegexUBI = "^[0-9]{16}$";
        /// <summary>
        /// Exactly six digits, identical to RegexBoltExpress.
        /// </summary>
        public const string RegexUdaanExpress = "^[0-9]{6}$";
        /// <summary>
        /// UU, two letters and twelve digits, sixteen characters.
        /// </summary>
        public const string RegexUniUni = "^UU[A-Z]{2}[0-9]{12}$";
        /// <summary>
        /// Includes space-separated variants. Because Trim keeps inner spaces, 9400 1234 5678 9012
        /// 3456 78 matches the first spaced branch. Unspaced 92–95 prefixes take twenty or
        /// twenty-four digits. Postal branches end in US or CN. Plain twenty-two and thirty digits
        /// also match.
        /// </summary>
        public const string RegexUSPS = "^94[0-9]{20}$|^94[0-9][0-9] [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{2}$|^93[0-9][0-9] [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{2}$|^95[0-9][0-9] [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{2}$|^82[0-9][0-9] [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{2}$|^93[0-9]{20}$|^92[0-9]{20}$|^92[0-9]{24}$|^95[0-9]{20}$|^82[0-9]{8}$|^EC[0-9]{9}US$|^EL[0-9]{9}US$|^92[0-9]{20}$|^EA[0-9]{9}US$|^CP[0-9]{9}US$|^LW[0-9]{9}CN$|^LT[0-9]{9}CN$|^LK[0-9]{9}CN$|^LS[0-9]{9}CN$|^[0-9]{22}$|^[0-9]{30}$";
        public const string RegexUPSAccessPoint = "^[0-9]{3}([A-Z|0-9]){4}$";
        /// <summary>
        /// AEI, three letters and eleven digits, seventeen characters.
        /// </summary>
        public const string RegexUPSiParcel = "^AEI[A-Z]{3}[0-9]{11}$";
        /// <summary>
        /// Exactly sixteen digits.
        /// </summary>
        public const string RegexUrvaam = @"^[0-9]{16}$";
        /// <summary>
        /// VN-suffixed postal layout with leading letters R, A, E, V, C and L.
        /// </summary>
        public const string RegexVietnamPost = "^R[A-Z][0-9]{9}VN$|^A[A-Z][0-9]{9}VN$|^E[A-Z][0-9]{9}VN$|^V[A-Z][0-9]{9}VN$|^C[A-Z][0-9]{9}VN$|^L[A-Z][0-9]{9}VN$";
        /// <summary>
        /// WNBA, a letter, ten digits and two letters, seventeen characters.
        /// </summary>
        public const string RegexWanbExpress = "^WNBA[A-Z][0-9]{10}[A-Z]{2}$";
        /// <summary>
        /// WELG, a letter, ten digits and two letters, seventeen characters.
        /// </summary>
        public const string RegexWeLogistics = "^WELG[A-Z][0-9]{10}[A-Z]{2}$";
        /// <summary>
        /// ID18, twelve digits and CN, eighteen characters.
        /// </summary>
        public const string RegexWinit = "^ID18[0-9]{12}CN$";
        /// <summary>
        /// 8 and ten digits; UD, nine digits and CN; W, nine digits and DLEB; or WI, eleven or
        /// twelve digits and two or three letters.
        /// </summary>
        public const string RegexWishPost = "^8[0-9]{10}$|^UD[0-9]{9}CN$|^W[0-9]{9}DLEB$|^WI[0-9]{11,12}[A-Z]{2,3}$";
        /// <summary>
        /// Five letters and seven digits, twelve characters.
        /// </summary>
        public const string RegexWnDirect = "^[A-Z]{5}[0-9]{7}$";
        /// <summary>
        /// P and eleven digits, twelve characters.
        /// </summary>
        public const string RegexWowExpress = "^P[0-9]{11}$";
        /// <summary>
        /// PH and thirteen digits, fifteen characters.
        /// </summary>
        public const string RegexXDELogistics = "^PH[0-9]{13}$";
        /// <summary>
        /// Exactly fourteen digits.
        /// </summary>
        public const string RegexXpressBees = "^[0-9]{14}$";
        /// <summary>
        /// Same twelve-digit, no-77/78 pattern as RegexDelhivery.
        /// </summary>
        public const string RegexYamato = "^(?!7[7-8])[0-9]{12}$";
        /// <summary>
        /// Two letters, nine digits and YP, or S and fourteen digits.
        /// </summary>
        public const string RegexYanwen = "^[A-Z]{2}[0-9]{9}YP$|^S[0-9]{14}$";
        /// <summary>
        /// YDH, three letters, nine digits and YQ, seventeen characters.
        /// </summary>
        public const string RegexYDH = @"^YDH[A-Z]{3}[0-9]{9}YQ$";
        /// <summary>
        /// JD or TD with sixteen digits (eighteen characters), or JJD with sixteen digits (nineteen
        /// characters).
        /// </summary>
        public const string RegexYodel = "^JD[0-9]{16}$|^TD[0-9]{16}$|^JJD[0-9]{16}$";
        public const string RegexYTO = "^YT[A-A][0-9]{12}$";
        /// <summary>
        /// Exactly nine digits.
        /// </summary>
        public const string RegexYundaExpress = "^[0-9]{9}$";
        /// <summary>
        /// YT and sixteen digits, eighteen characters.
        /// </summary>
        public const string RegexYunExpress = "^YT[0-9]{16}$";
        /// <summary>
        /// 1, sixteen letters or digits and a closing letter, eighteen characters.
        /// </summary>
        public const string RegexZeleris = "^1([A-Z]|[0-9]){16}[A-Z]$";
        /// <summary>
        /// Identical to RegexDAO365.
        /// </summary>
        public const string RegexZhiteng = "^(?!0034)[0-9]{20}$";

        /// <summary>
        /// Returns the labels of every check that accepts the normalised input, in call order, or
        /// an empty list when none does. The argument must not be null, because ToUpper is called
        /// on it first and would throw NullReferenceException. Empty or whitespace-only input trims
        /// to an empty string that no pattern accepts, so the result is empty. A ten-digit value
        /// such as 1234567890 is accepted by CheckNumACS, CheckNumAveritt, CheckNumBoxNow,
        /// CheckNumDHL and other ten-digit checks, so all their labels come back.
        /// </summary>
        public static List<string> GetAutoParsers(string trackingNumber)

        {
            // Holds one entry per check, nulls included. The nulls are removed only at the end, so
            // every check runs no matter what earlier ones returned.
            List<string> lostCourier = new List<string>();
            // Keeps the caller's exact string before the reassignment below, for the checks that
            // are handed the original value.
            var trackingNumberInput = trackingNumber;
            // ToUpper lets lower-case input reach the [A-Z] ranges, since the patterns are
            // compiled without IgnoreCase. Trim removes outer whitespace, including a trailing
            // newline, so $ lands on the last real character. Inner spaces and hyphens stay, which
            // the spaced and hyphenated formats need. ToUpper follows the current culture's casing
            // rules.
            trackingNumber = trackingNumber.ToUpper().Trim();
            // The order of these Add calls is the order of labels in the result, so where a new
            // check is inserted decides where its label appears.
            lostCourier.Add(CheckNum17Post(trackingNumber));
            lostCourier.Add(CheckNum4px(trackingNumber));
            lostCourier.Add(CheckNumABF(trackingNumber));
            lostCourier.Add(CheckNumACS(trackingNumber));
            lostCourier.Add(CheckNumAdicional(trackingNumber));
            lostCourier.Add(CheckNumAgediss(trackingNumber));
            lostCourier.Add(CheckNumAGS(trackingNumber));
            lostCourier.Add(CheckNumAIT(trackingNumber));
            lostCourier.Add(CheckNumAllegro(trackingNumber));
            lostCourier.Add(CheckNumAlliedExpress(trackingNumber));
            lostCourier.Add(CheckNumAliBusiness(trackingNumber));
            // CheckNumAmazoncom and CheckNumAmazonShippingES receive trackingNumberInput, so their
            // patterns see the text exactly as given. For example, tba123456789012 with a leading
            // space fails RegexAmazoncom here, though its upper-cased, trimmed form would match.
            lostCourier.Add(CheckNumAmazoncom(trackingNumberInput));
            lostCourier.Add(CheckNumAmazonShippingES(trackingNumberInput));
            lostCourier.Add(CheckNumAmazonLogistics(trackingNumberInput));
            // From this call on, the normalised value is passed again.
            lostCourier.Add(CheckNumAmericaLine(trackingNumber));
            lostCourier.Add(CheckNumAnjun(trackingNumber));
            lostCourier.Add(CheckNumAnPost(trackingNumber));
            lostCourier.Add(CheckNumAntEparcel(trackingNumber));
            lostCourier.Add(CheckNumAPC(trackingNumber));
            lostCourier.Add(CheckNumAppleExpress(trackingNumber));
            lostCourier.Add(CheckNumAquiline(trackingNumber));
            lostCourier.Add(CheckNumAramex(trackingNumber));
            lostCourier.Add(CheckNumAramexAustralia(trackingNumber));
            lostCourier.Add(CheckNumArcBest(trackingNumber));
            lostCourier.Add(CheckNumArrowXL(trackingNumber));
            lostCourier.Add(CheckNumAsendia(trackingNumber));
            lostCourier.Add(CheckNumAsendiaUK(trackingNumber));
            lostCourier.Add(CheckNumAsigna(trackingNumber));
            lostCourier.Add(CheckNumASM(trackingNumber));
            lostCourier.Add(CheckNumATSAmazon(trackingNumber));
            lostCourier.Add(CheckNumAustraliaPost(trackingNumber));
            lostCourier.Add(CheckNumAustrianPost(trackingNumber));
            lostCourier.Add(CheckNumAveritt(trackingNumber));
            lostCourier.Add(CheckNumBeishisheng(trackingNumber));
            lostCourier.Add(CheckNumBelpost(trackingNumber));
            lostCourier.Add(CheckNumBgpost(trackingNumber));
            lostCourier.Add(CheckNumBHPosta(trackingNumber));
            lostCourier.Add(CheckNumBluecareExpress(trackingNumber));
            lostCourier.Add(CheckNumBluedart(trackingNumber));
            lostCourier.Add(CheckNumBoltExpress(trackingNumber));
            lostCourier.Add(CheckNumBorderExpress(trackingNumber));
            lostCourier.Add(CheckNumBorlange(trackingNumber));
            lostCourier.Add(CheckNumBoxNow(trackingNumber));
            lostCourier.Add(CheckNumBPost(trackingNumber));
            lostCourier.Add(CheckNumBreLine(trackingNumber));
            lostCourier.Add(CheckNumBRT(trackingNumber));
            lostCourier.Add(CheckNumBTGLogistik(trackingNumber));
            lostCourier.Add(CheckNumBurSped(trackingNumber));
            lostCourier.Add(CheckNumBuylogic(trackingNumber));
            lostCourier.Add(CheckNumCainiao(trackingNumber));
            lostCourier.Add(CheckNumCanadaPost(trackingNumber));
            lostCourier.Add(CheckNumCanpar(trackingNumber));
            lostCourier.Add(CheckNumCargoInternational(trackingNumber));
            lostCourier.Add(CheckNumCargoLine(trackingNumber));
            lostCourier.Add(CheckNumCaribou(trackingNumber));
            lostCourier.Add(CheckNumCastores(trackingNumber));
            lostCourier.Add(CheckNumCDLDelivers(trackingNumber));
            lostCourier.Add(CheckNumCeleritas(trackingNumber));
            lostCourier.Add(CheckNumCeskaPost(trackingNumber));
            lostCourier.Add(CheckNumChinaEMS(trackingNumber));
            lostCourier.Add(CheckNumChinaPost(trackingNumber));
            lostCourier.Add(CheckNumChitChatsExpress(trackingNumber));
            lostCourier.Add(CheckNumChronoPostFR(trackingNumber));
            lostCourier.Add(CheckNumChukou1(trackingNumber));
            lostCourier.Add(CheckNumCJLogisticsSG(trackingNumber));
            lostCourier.Add(CheckNumCJPacket(trackingNumber));
            lostCourier.Add(CheckNumCNEExpress(trackingNumber));
            lostCourier.Add(CheckNumColicoli(trackingNumber));
            lostCourier.Add(CheckNumColisPrive(trackingNumber));
            lostCourier.Add(CheckNumColissimo(trackingNumber));
            lostCourier.Add(CheckNumCollectPlus(trackingNumber));
            lostCourier.Add(CheckNumCorreios(trackingNumber));
            lostCourier.Add(CheckNumCorreosChile(trackingNumber));
            lostCourier.Add(CheckNumCorreosES(trackingNumber));
            lostCourier.Add(CheckNumCorreosExpress(trackingNumber));
            lostCourier.Add(CheckNumCorreosMexico(trackingNumber));
            lostCourier.Add(CheckNumCorreoUruguayo(trackingNumber));
            lostCourier.Add(CheckNumCourierCenter(trackingNumber));
            lostCourier.Add(CheckNumCouriersPlease(trackingNumber));
            lostCourier.Add(CheckNumCQL(trackingNumber));
            lostCourier.Add(CheckNumCTT(trackingNumber));
            lostCourier.Add(CheckNumCTTExpress(trackingNumber));
            lostCourier.Add(CheckNumCycloon(trackingNumber));
            lostCourier.Add(CheckNumCyprusPost(trackingNumber));
            lostCourier.Add(CheckNumDachser(trackingNumber));
            lostCourier.Add(CheckNumDAO365(trackingNumber));
            lostCourier.Add(CheckNumDayross(trackingNumber));
            lostCourier.Add(CheckNumDBSchenker(trackingNumber));
            lostCourier.Add(CheckNumDelhivery(trackingNumber));
            lostCourier.Add(CheckNumDelnext(trackingNumber));
            lostCourier.Add(CheckNumDeltec(trackingNumber));
            lostCourier.Add(CheckNumDerKurier(trackingNumber));
            lostCourier.Add(CheckNumDeutschePost(trackingNumber));
            lostCourier.Add(CheckNumDicom(trackingNumber));
            // The broad RegexDHL runs alongside the narrower DHL-named checks below. It contains
            // both branches of RegexDHLParcelPT, so any value that gives the CheckNumDHLParcelPT
            // label also gives this one.
            lostCourier.Add(CheckNumDHL(trackingNumber));
            lostCourier.Add(CheckNumDHLActiveTracing(trackingNumber));
            lostCourier.Add(CheckNumDHLAirFreight(trackingNumber));
            lostCourier.Add(CheckNumDHLDeliverIT(trackingNumber));
            lostCourier.Add(CheckNumDHLeCommerce(trackingNumber));
            lostCourier.Add(CheckNumDHLParcelNL(trackingNumber));
            lostCourier.Add(CheckNumDHLParcelPL(trackingNumber));
            lostCourier.Add(CheckNumDHLParcelPT(trackingNumber));
            lostCourier.Add(CheckNumDhtExpress(trackingNumber));
            lostCourier.Add(CheckNumDinamex(trackingNumber));
            lostCourier.Add(CheckNumDirectFreightAU(trackingNumber));
            lostCourier.Add(CheckNumDirectLink(trackingNumber));
            lostCourier.Add(CheckNumDirectLog(trackingNumber));
            lostCourier.Add(CheckNumDPD(trackingNumber));
            lostCourier.Add(CheckNumDPDat(trackingNumber));
            lostCourier.Add(CheckNumDPDfr(trackingNumber));
            lostCourier.Add(CheckNumDPDhk(trackingNumber));
            lostCourier.Add(CheckNumDPDie(trackingNumber));
            lostCourier.Add(CheckNumDPDpl(trackingNumber));
            lostCourier.Add(CheckNumDPDpt(trackingNumber));
            lostCourier.Add(CheckNumDPDru(trackingNumber));
            lostCourier.Add(CheckNumDPDuk(trackingNumber));
            lostCourier.Add(CheckNumDPEX(trackingNumber));
            lostCourier.Add(CheckNumDSV(trackingNumber));
            lostCourier.Add(CheckNumDTDC(trackingNumber));
            lostCourier.Add(CheckNumEasFlex(trackingNumber));
            lostCourier.Add(CheckNumEasyMail(trackingNumber));
            lostCourier.Add(CheckNumEcho(trackingNumber));
            lostCourier.Add(CheckNumEcomExpress(trackingNumber));
            lostCourier.Add(CheckNumEcont(trackingNumber));
            lostCourier.Add(CheckNumEcoScooting(trackingNumber));
            lostCourier.Add(CheckNumEkart(trackingNumber));
            lostCourier.Add(CheckNumELTA(trackingNumber));
            lostCourier.Add(CheckNumEmiratesCargo(trackingNumber));
            lostCourier.Add(CheckNumEmiratesPost(trackingNumber));
            lostCourier.Add(CheckNumEmons(trackingNumber));
            lostCourier.Add(CheckNumEMPS(trackingNumber));
            lostCourier.Add(CheckNumEntrego(trackingNumber));
            lostCourier.Add(CheckNumEnvialia(trackingNumber));
            lostCourier.Add(CheckNumEPostGlobal(trackingNumber));
            lostCourier.Add(CheckNumEquick(trackingNumber));
            lostCourier.Add(CheckNumEShipper(trackingNumber));
            lostCourier.Add(CheckNumEstafeta(trackingNumber));
            lostCourier.Add(CheckNumEstesExpress(trackingNumber));
            lostCourier.Add(CheckNumEthiopianAirlinesCargo(trackingNumber));
            lostCourier.Add(CheckNumEurodis(trackingNumber));
            lostCourier.Add(CheckNumEvri(trackingNumber));
            lostCourier.Add(CheckNumExpeditors(trackingNumber));
            lostCourier.Add(CheckNumExpressOne(trackingNumber));
            lostCourier.Add(CheckNumFanCourier(trackingNumber));
            lostCourier.Add(CheckNumFastwayAustralia(trackingNumber));
            lostCourier.Add(CheckNumFastwayIreland(trackingNumber));
            lostCourier.Add(CheckNumFastwayNewZealand(trackingNumber));
            lostCourier.Add(CheckNumFedex(trackingNumber));
            lostCourier.Add(CheckNumFedexCrossBorder(trackingNumber));
            lostCourier.Add(CheckNumFedexFR(trackingNumber));
            lostCourier.Add(CheckNumFedexPL(trackingNumber));
            lostCourier.Add(CheckNumFedexUK(trackingNumber));
            lostCourier.Add(CheckNumFercam(trackingNumber));
            lostCourier.Add(CheckNumFirstFlight(trackingNumber));
            lostCourier.Add(CheckNumFleetOptics(trackingNumber));
            lostCourier.Add(CheckNumFlyt(trackingNumber));
            lostCourier.Add(CheckNumForwardAir(trackingNumber));
            lostCourier.Add(CheckNumGati(trackingNumber));
            lostCourier.Add(CheckNumGeis(trackingNumber));
            lostCourier.Add(CheckNumGEL(trackingNumber));
            lostCourier.Add(CheckNumGeodis(trackingNumber));
            lostCourier.Add(CheckNumGFE(trackingNumber));
            lostCourier.Add(CheckNumGFSExpress(trackingNumber));
            lostCourier.Add(CheckNumGlobalPost(trackingNumber));
            lostCourier.Add(CheckNumGlobegistics(trackingNumber));
            lostCourier.Add(CheckNumGLS(trackingNumber));
            lostCourier.Add(CheckNumGLSNederland(trackingNumber));
            lostCourier.Add(CheckNumGLSSpain(trackingNumber));
            lostCourier.Add(CheckNumGo(trackingNumber));
            lostCourier.Add(CheckNumGoBolt(trackingNumber));
            lostCourier.Add(CheckNumGoGoXpress(trackingNumber));
            lostCourier.Add(CheckNumGollog(trackingNumber));
            lostCourier.Add(CheckNumGuangChi(trackingNumber));
            lostCourier.Add(CheckNumHapagLloyd(trackingNumber));
            lostCourier.Add(CheckNumHayPost(trackingNumber));
            lostCourier.Add(CheckNumHermes(trackingNumber));
            lostCourier.Add(CheckNumHermes2Mann(trackingNumber));
            lostCourier.Add(CheckNumHolland(trackingNumber));
            lostCourier.Add(CheckNumHongKongPost(trackingNumber));
            lostCourier.Add(CheckNumHrvatskaPosta(trackingNumber));
            lostCourier.Add(CheckNumHuaHanLogistics(trackingNumber));
            lostCourier.Add(CheckNumHunterExpress(trackingNumber));
            lostCourier.Add(CheckNumICCWorldwide(trackingNumber));
            lostCourier.Add(CheckNumIDSLogistik(trackingNumber));
            lostCourier.Add(CheckNumIQuickFish(trackingNumber));
            lostCourier.Add(CheckNumIllox(trackingNumber));
            lostCourier.Add(CheckNumIML(trackingNumber));
            lostCourier.Add(CheckNumIMXPostal(trackingNumber));
            lostCourier.Add(CheckNumInPost(trackingNumber));
            lostCourier.Add(CheckNumIntelcom(trackingNumber));
            lostCourier.Add(CheckNumInterparcel(trackingNumber));
            lostCourier.Add(CheckNumIsraelPost(trackingNumber));
            lostCourier.Add(CheckNumJapanPost(trackingNumber));
            lostCourier.Add(CheckNumJerseyPost(trackingNumber));
            lostCourier.Add(CheckNumJohnnyAirCargo(trackingNumber));
            lostCourier.Add(CheckNumJNE(trackingNumber));
            lostCourier.Add(CheckNumJTExpress(trackingNumber));
            lostCourier.Add(CheckNumKoreaPost(trackingNumber));
            lostCourier.Add(CheckNumKuhneNagel(trackingNumber));
            lostCourier.Add(CheckNumKWTExpress(trackingNumber));
            lostCourier.Add(CheckNumLandmark(trackingNumber));
            lostCourier.Add(CheckNumLaosPost(trackingNumber));
            lostCourier.Add(CheckNumLaPoste(trackingNumber));
            lostCourier.Add(CheckNumLaserShip(trackingNumber));
            lostCourier.Add(CheckNumLatvijasPastas(trackingNumber));
            lostCourier.Add(CheckNumLazada(trackingNumber));
            lostCourier.Add(CheckNumLBCExpress(trackingNumber));
            lostCourier.Add(CheckNumLDTGYL(trackingNumber));
            lostCourier.Add(CheckNumLeopards(trackingNumber));
            lostCourier.Add(CheckNumLTianExpress(trackingNumber));
            lostCourier.Add(CheckNumLietuvosPastas(trackingNumber));
            lostCourier.Add(CheckNumLoggi(trackingNumber));
            lostCourier.Add(CheckNumLontexCargo(trackingNumber));
            lostCourier.Add(CheckNumLoomisExpress(trackingNumber));
            lostCourier.Add(CheckNumLSO(trackingNumber));
            lostCourier.Add(CheckNumLufthansa(trackingNumber));
            lostCourier.Add(CheckNumLuxembourgPost(trackingNumber));
            lostCourier.Add(CheckNumLynden(trackingNumber));
            lostCourier.Add(CheckNumMagyarPosta(trackingNumber));
            lostCourier.Add(CheckNumMailAmericas(trackingNumber));
            lostCourier.Add(CheckNumMainFreight(trackingNumber));
            lostCourier.Add(CheckNumMasKargo(trackingNumber));
            lostCourier.Add(CheckNumMatkahuolto(trackingNumber));
            lostCourier.Add(CheckNumMeest(trackingNumber));
            lostCourier.Add(CheckNumMeestExpressUkr(trackingNumber));
            lostCourier.Add(CheckNumMiusonExpress(trackingNumber));
            lostCourier.Add(CheckNumMondialRelay(trackingNumber));
            lostCourier.Add(CheckNumMoroccoPost(trackingNumber));
            lostCourier.Add(CheckNumMRW(trackingNumber));
            lostCourier.Add(CheckNumMSC(trackingNumber));
            lostCourier.Add(CheckNumMySEKO(trackingNumber));
            lostCourier.Add(CheckNumNacex(trackingNumber));
            lostCourier.Add(CheckNumNaqelExpress(trackingNumber));
            lostCourier.Add(CheckNumNationex(trackingNumber));
            lostCourier.Add(CheckNumNexive(trackingNumber));
            lostCourier.Add(CheckNumNewgistics(trackingNumber));
            lostCourier.Add(CheckNumNewZealandPost(trackingNumber));
            lostCourier.Add(CheckNumNightline(trackingNumber));
            lostCourier.Add(CheckNumNinjaVanPH(trackingNumber));
            lostCourier.Add(CheckNumNinjaVanSG(trackingNumber));
            lostCourier.Add(CheckNumNorks(trackingNumber));
            lostCourier.Add(CheckNumNovaPoshta(trackingNumber));
            lostCourier.Add(CheckNumOCSWorldwide(trackingNumber));
            lostCourier.Add(CheckNumOldDominion(trackingNumber));
            lostCourier.Add(CheckNumOmanPost(trackingNumber));
            lostCourier.Add(CheckNumOmniParcel(trackingNumber));
            lostCourier.Add(CheckNumOnTrac(trackingNumber));
            lostCourier.Add(CheckNumOptima(trackingNumber));
            lostCourier.Add(CheckNumOrangeConnex(trackingNumber));
            lostCourier.Add(CheckNumOSMWorldwide(trackingNumber));
            lostCourier.Add(CheckNumPaack(trackingNumber));
            lostCourier.Add(CheckNumPacklink(trackingNumber));
            lostCourier.Add(CheckNumPackliPunkt(trackingNumber));
            lostCourier.Add(CheckNumPaczkawRuchu(trackingNumber));
            lostCourier.Add(CheckNumPakistanPost(trackingNumber));
            lostCourier.Add(CheckNumPakTrac(trackingNumber));
            lostCourier.Add(CheckNumPallexItalia(trackingNumber));
            lostCourier.Add(CheckNumPaquetexpress(trackingNumber));
            lostCourier.Add(CheckNumPanAsia(trackingNumber));
            lostCourier.Add(CheckNumParcel2Go(trackingNumber));
            lostCourier.Add(CheckNumParcelForce(trackingNumber));
            lostCourier.Add(CheckNumParcelHero(trackingNumber));
            lostCourier.Add(CheckNumPassMyParcel(trackingNumber));
            lostCourier.Add(CheckNumPassport(trackingNumber));
            lostCourier.Add(CheckNumPCFCorp(trackingNumber));
            lostCourier.Add(CheckNumPFLogistics(trackingNumber));
            lostCourier.Add(CheckNumPhilPost(trackingNumber));
            lostCourier.Add(CheckNumPiggyShip(trackingNumber));
            lostCourier.Add(CheckNumPilot(trackingNumber));
            lostCourier.Add(CheckNumPitneyBowes(trackingNumber));
            lostCourier.Add(CheckNumPlanzerPaket(trackingNumber));
            lostCourier.Add(CheckNumPocztaPolska(trackingNumber));
            lostCourier.Add(CheckNumPosMalaysia(trackingNumber));
            lostCourier.Add(CheckNumPostaMoldovei(trackingNumber));
            lostCourier.Add(CheckNumPostaPlus(trackingNumber));
            lostCourier.Add(CheckNumPostaSlovenije(trackingNumber));
            lostCourier.Add(CheckNumPostaSlovenska(trackingNumber));
            lostCourier.Add(CheckNumPosteItaliane(trackingNumber));
            lostCourier.Add(CheckNumPostenNorge(trackingNumber));
            lostCourier.Add(CheckNumPostesrpske(trackingNumber));
            lostCourier.Add(CheckNumPosti(trackingNumber));
            lostCourier.Add(CheckNumPostIndia(trackingNumber));
            lostCourier.Add(CheckNumPostIran(trackingNumber));
            lostCourier.Add(CheckNumPostNL(trackingNumber));
            lostCourier.Add(CheckNumPostNord(trackingNumber));
            lostCourier.Add(CheckNumPostSerbia(trackingNumber));
            lostCourier.Add(CheckNumPosturinn(trackingNumber));
            lostCourier.Add(CheckNumPostPlus(trackingNumber));
            lostCourier.Add(CheckNumPrimeTime(trackingNumber));
            lostCourier.Add(CheckNumPTS(trackingNumber));
            lostCourier.Add(CheckNumPTT(trackingNumber));
            lostCourier.Add(CheckNumPurolator(trackingNumber));
            lostCourier.Add(CheckNumPuroPost(trackingNumber));
            lostCourier.Add(CheckNumQatarAirways(trackingNumber));
            lostCourier.Add(CheckNumQuantium(trackingNumber));
            lostCourier.Add(CheckNumRaben(trackingNumber));
            lostCourier.Add(CheckNumRapidPoste(trackingNumber));
            lostCourier.Add(CheckNumRedur(trackingNumber));
            lostCourier.Add(CheckNumRedyser(trackingNumber));
            lostCourier.Add(CheckNumRelaisColis(trackingNumber));
            lostCourier.Add(CheckNumRincos(trackingNumber));
            lostCourier.Add(CheckNumRLCarriers(trackingNumber));
            lostCourier.Add(CheckNumRoadrunnerFreight(trackingNumber));
            lostCourier.Add(CheckNumRoyalMail(trackingNumber));
            lostCourier.Add(CheckNumRoyalShipments(trackingNumber));
            lostCourier.Add(CheckNumRussianPost(trackingNumber));
            lostCourier.Add(CheckNumSaia(trackingNumber));
            lostCourier.Add(CheckNumSagawa(trackingNumber));
            lostCourier.Add(CheckNumSaudiaCargo(trackingNumber));
            lostCourier.Add(CheckNumSaudiPost(trackingNumber));
            lostCourier.Add(CheckNumSefl(trackingNumber));
            lostCourier.Add(CheckNumSending(trackingNumber));
            lostCourier.Add(CheckNumSendle(trackingNumber));
            lostCourier.Add(CheckNumSendX(trackingNumber));
            lostCourier.Add(CheckNumSeur(trackingNumber));
            lostCourier.Add(CheckNumSFC(trackingNumber));
            lostCourier.Add(CheckNumSFExpress(trackingNumber));
            lostCourier.Add(CheckNumSFExpressInternational(trackingNumber));
            lostCourier.Add(CheckNumShadowFax(trackingNumber));
            lostCourier.Add(CheckNumShreeMaruti(trackingNumber));
            lostCourier.Add(CheckNumShreeTirupati(trackingNumber));
            lostCourier.Add(CheckNumSIACargo(trackingNumber));
            lostCourier.Add(CheckNumSingaporePost(trackingNumber));
            lostCourier.Add(CheckNumSkyKing(trackingNumber));
            lostCourier.Add(CheckNumSkynet(trackingNumber));
            lostCourier.Add(CheckNumSMSA(trackingNumber));
            lostCourier.Add(CheckNumSpeedAF(trackingNumber));
            lostCourier.Add(CheckNumSpeeDee(trackingNumber));
            lostCourier.Add(CheckNumSpeedex(trackingNumber));
            lostCourier.Add(CheckNumSpeedPost(trackingNumber));
            lostCourier.Add(CheckNumSpeedX(trackingNumber));
            lostCourier.Add(CheckNumSpeedybg(trackingNumber));
            lostCourier.Add(CheckNumSPExpress(trackingNumber));
            lostCourier.Add(CheckNumSpring(trackingNumber));
            lostCourier.Add(CheckNumStallionExpress(trackingNumber));
            lostCourier.Add(CheckNumStarTrack(trackingNumber));
            lostCourier.Add(CheckNumStarTrackExpress(trackingNumber));
            lostCourier.Add(CheckNumStone3PL(trackingNumber));
            lostCourier.Add(CheckNumSuzhan(trackingNumber));
            lostCourier.Add(CheckNumSwiship(trackingNumber));
            lostCourier.Add(CheckNumSwissPost(trackingNumber));
            lostCourier.Add(CheckNumSwissPostCargo(trackingNumber));
            lostCourier.Add(CheckNumSytrack(trackingNumber));
            lostCourier.Add(CheckNumSzQingbei(trackingNumber));
            lostCourier.Add(CheckNumTaiwanPost(trackingNumber));
            lostCourier.Add(CheckNumTaxydromiki(trackingNumber));
            lostCourier.Add(CheckNumTCS(trackingNumber));
            lostCourier.Add(CheckNumTDN(trackingNumber));
            lostCourier.Add(CheckNumTeamGlobalExpress(trackingNumber));
            lostCourier.Add(CheckNumTechMox(trackingNumber));
            lostCourier.Add(CheckNumTFMXpress(trackingNumber));
            lostCourier.Add(CheckNumThailandPost(trackingNumber));
            lostCourier.Add(CheckNumTianma(trackingNumber));
            lostCourier.Add(CheckNumTIG(trackingNumber));
            lostCourier.Add(CheckNumTipsa(trackingNumber));
            lostCourier.Add(CheckNumTNT(trackingNumber));
            lostCourier.Add(CheckNumTNTau(trackingNumber));
            lostCourier.Add(CheckNumTNTfr(trackingNumber));
            lostCourier.Add(CheckNumTollIPEC(trackingNumber));
            lostCourier.Add(CheckNumTongaPost(trackingNumber));
            lostCourier.Add(CheckNumTopyou(trackingNumber));
            lostCourier.Add(CheckNumTourline(trackingNumber));
            lostCourier.Add(CheckNumTPC(trackingNumber));
            lostCourier.Add(CheckNumTrackon(trackingNumber));
            lostCourier.Add(CheckNumTrakPak(trackingNumber));
            lostCourier.Add(CheckNumTransMission(trackingNumber));
            lostCourier.Add(CheckNumTransOFlex(trackingNumber));
            lostCourier.Add(CheckNumTurkishAirlines(trackingNumber));
            lostCourier.Add(CheckNumTWSExpress(trackingNumber));
            lostCourier.Add(CheckNumUBI(trackingNumber));
            lostCourier.Add(CheckNumUdaanExpress(trackingNumber));
            lostCourier.Add(CheckNumUKMail(trackingNumber));
            lostCourier.Add(CheckNumUkrPoshta(trackingNumber));
            lostCourier.Add(CheckNumUniversalPostalUnion(trackingNumber));
            lostCourier.Add(CheckNumUniUni(trackingNumber));
            lostCourier.Add(CheckNumUPS(trackingNumber));
            lostCourier.Add(CheckNumUPSAccessPoint(trackingNumber));
            lostCourier.Add(CheckNumUPSiParcel(trackingNumber));
            lostCourier.Add(CheckNumUrvaam(trackingNumber));
            lostCourier.Add(CheckNumUSPS(trackingNumber));
            lostCourier.Add(CheckNumVietnamPost(trackingNumber));
            lostCourier.Add(CheckNumWanbExpress(trackingNumber));
            lostCourier.Add(CheckNumWeLogistics(trackingNumber));
            lostCourier.Add(CheckNumWinit(trackingNumber));
            lostCourier.Add(CheckNumWishPost(trackingNumber));
            lostCourier.Add(CheckNumWnDirect(trackingNumber));
            lostCourier.Add(CheckNumWowExpress(trackingNumber));
            lostCourier.Add(CheckNumXDELogistics(trackingNumber));
            lostCourier.Add(CheckNumXDP(trackingNumber));
            lostCourier.Add(CheckNumXPO(trackingNumber));
            lostCourier.Add(CheckNumXpressBees(trackingNumber));
            lostCourier.Add(CheckNumYamato(trackingNumber));
            lostCourier.Add(CheckNumYanwen(trackingNumber));
            lostCourier.Add(CheckNumYDH(trackingNumber));
            lostCourier.Add(CheckNumYodel(trackingNumber));
            lostCourier.Add(CheckNumYRC(trackingNumber));
            lostCourier.Add(CheckNumYTO(trackingNumber));
            lostCourier.Add(CheckNumYundaExpress(trackingNumber));
            lostCourier.Add(CheckNumYunExpress(trackingNumber));
            lostCourier.Add(CheckNumZeleris(trackingNumber));
            lostCourier.Add(CheckNumZhiteng(trackingNumber));
            // Drops the nulls from checks that did not match. ToList gives the caller a new list
            // that it may change.
            return lostCourier.Where(item => item != null).ToList();
        }
        /// <summary>
        /// Builds a Regex from the constant on each call and tests it with Match. Match looks for
        /// any matching substring, so the ^ and $ in Regex17Post are what limit success to exactly
        /// eleven digits. It returns the label on a match and null otherwise, and that null is what
        /// GetAutoParsers filters out. The other pattern-based checks repeat this shape with their
        /// own constant and label.
        /// </summary>
        static string CheckNum17Post(string trackingNumber)
        {
            Regex rex = new Regex(Regex17Post);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "17 Post Service";
        }
        static string CheckNum4px(string trackingNumber)
        {
            return null;
        }
        static string CheckNumABF(string trackingNumber)
        {
            return null;
        }
        /// <summary>
        /// For 1234567890 the ten-digit pattern matches and the label comes back. For 12345678901
        /// the $ anchor fails after ten digits and null is returned.
        /// </summary>
        static string CheckNumACS(string trackingNumber)
        {
            Regex rex = new Regex(RegexACS);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "ACS";
        }
        /// <summary>
        /// An input of abcd12345678901234 reaches this check as ABCD12345678901234 after
        /// normalisation in GetAutoParsers, so it matches.
        /// </summary>
        static string CheckNumAdicional(string trackingNumber)
        {
            Regex rex = new Regex(RegexAdicional);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Adicional";
        }
        static string CheckNumAgediss(string trackingNumber)
        {
            Regex rex = new Regex(RegexAgediss);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Agediss";
        }
        static string CheckNumAGS(string trackingNumber)
        {
            Regex rex = new Regex(RegexAGS);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "AGS";
        }
        static string CheckNumAIT(string trackingNumber)
        {
            Regex rex = new Regex(RegexAIT);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "AIT";
        }
        /// <summary>
        /// A00XY12345 matches the second branch; A01XY12345 fails because both branches need fixed
        /// literal prefixes.
        /// </summary>
        static string CheckNumAllegro(string trackingNumber)
        {
            Regex rex = new Regex(RegexAllegro);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Allegro";
        }
        static string CheckNumAlliedExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexAlliedExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Allied Express";
        }
        static string CheckNumAliBusiness(string trackingNumber)
        {
            Regex rex = new Regex(RegexAliBusiness);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Ali Business Logistics";
        }

        /// <summary>
        /// Because this check receives the raw input, TBA123456789012 matches but tba123456789012
        /// does not, since [0-9] follows a literal upper-case prefix.
        /// </summary>
        static string CheckNumAmazoncom(string trackingNumber)
        {
            Regex rex = new Regex(RegexAmazoncom);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Amazon Shipping (com)";
        }

        /// <summary>
        /// Also receives the raw input, so the ES prefix must already be upper-case and unpadded.
        /// </summary>
        static string CheckNumAmazonShippingES(string trackingNumber)
        {
            Regex rex = new Regex(RegexAmazonShippingES);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Amazon Shipping (es)";
        }

        static string CheckNumAmazonLogistics(string trackingNumber)
        {
            return null;
        }

        static string CheckNumAmericaLine(string trackingNumber)
        {
            return null;
        }

        /// <summary>
        /// rr123456789ie arrives here as RR123456789IE and matches the R branch; an input starting
        /// F fails because F is not among the eight leading letters.
        /// </summary>
        static string CheckNumAnPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexAnPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "An Post";
        }

        static string CheckNumAnjun(string trackingNumber)
        {
            Regex rex = new Regex(RegexAnjun, RegexOptions.IgnoreCase | RegexOptions.Multiline);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Anjun Logistics";
        }

        /// <summary>
        /// AS123456789CN gives this label along with the labels from CheckNumChinaEMS and
        /// CheckNumChinaPost, which GetAutoParsers calls later.
        /// </summary>
        static string CheckNumAntEparcel(string trackingNumber)
        {
            Regex rex = new Regex(RegexAntEparcel);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Ant Eparcel";
        }

        static string CheckNumAPC(string trackingNumber)
        {
            Regex rex = new Regex(RegexAPC);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "APC Postal Logistics";
        }

        static string CheckNumAppleExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexAppleExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Apple Express";
        }

        static string CheckNumAquiline(string trackingNumber)
        {
            Regex rex = new Regex(RegexAquiline);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Aquiline";
        }

        /// <summary>
        /// 31234567890 matches through the optional leading 3 and 41234567890 does not. The
        /// eleven-digit checks such as CheckNum17Post accept both.
        /// </summary>
        static string CheckNumAramex(string trackingNumber)
        {
            Regex rex = new Regex(RegexAramex);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Aramex";
        }

        /// <summary>
        /// GB1234567890 gives this label and the CheckNumInterparcel label, while
        /// CheckNumColisPrive and CheckNumFastwayAustralia return null for it.
        /// </summary>
        static string CheckNumAramexAustralia(string trackingNumber)
        {
            Regex rex = new Regex(RegexAramexAustralia);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Aramex Australia";
        }

        static string CheckNumArcBest(string trackingNumber)
        {
            Regex rex = new Regex(RegexArcBest);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "ArcBest/ABF/Panther Logistics";
        }

        static string CheckNumArrowXL(string trackingNumber)
        {
            return null;
        }

        static string CheckNumAsendia(string trackingNumber)
        {
            return null;
        }

        static string CheckNumAsendiaUK(string trackingNumber)
        {
            return null;
        }

        static string CheckNumAsigna(string trackingNumber)
        {
            Regex rex = new Regex(RegexAsigna);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Asigna";
        }

        static string CheckNumASM(string trackingNumber)
        {
            Regex rex = new Regex(RegexASM);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "ASM Transporte Urgente";
        }

        static string CheckNumATSAmazon(string trackingNumber)
        {
            return null;
        }

        /// <summary>
        /// LX123456789CN returns this label, and the same value also passes several other postal
        /// checks that share the LX…CN branch.
        /// </summary>
        static string CheckNumAustraliaPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexAustraliaPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Australia Post";
        }

        /// <summary>
        /// 101234567890123456789012 (10 plus twenty digits) matches the numeric branch; a
        /// twenty-one-digit value starting 10 does not.
        /// </summary>
        static string CheckNumAustrianPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexAustrianPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Austrian Post";
        }

        static string CheckNumAveritt(string trackingNumber)
        {
            Regex rex = new Regex(RegexAveritt);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Averitt";
        }

        static string CheckNumBeishisheng(string trackingNumber)
        {
            return null;
        }

        static string CheckNumBelpost(string trackingNumber)
        {
            Regex rex = new Regex(RegexBelpost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Belarus Post - Белпочта";
        }

        static string CheckNumBgpost(string trackingNumber)
        {
            Regex rex = new Regex(RegexBgpost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Bulgarian Post - Български Пощи";
        }

        static string CheckNumBHPosta(string trackingNumber)
        {
            return null;
        }

        static string CheckNumBluecareExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexBluecareExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Bluecare Express";
        }

        static string CheckNumBluedart(string trackingNumber)
        {
            Regex rex = new Regex(RegexBluedart);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Bluedart";
        }

        static string CheckNumBoltExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexBoltExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Bolt Express";
        }

        static string CheckNumBorderExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexBorderExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Border Express";
        }

        static string CheckNumBorlange(string trackingNumber)
        {
            Regex rex = new Regex(RegexBorlange);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Borlänge";
        }

        static string CheckNumBoxNow(string trackingNumber)
        {
            Regex rex = new Regex(RegexBoxNow);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Box Now";
        }

        /// <summary>
        /// LVS1234567890123456 (nineteen characters) and LVS1234567890123456A1 (twenty-one) both
        /// match; twenty characters cannot, because the optional group adds exactly two.
        /// </summary>
        static string CheckNumBPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexBPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Bpost";
        }

        static string CheckNumBPostInternational(string trackingNumber)
        {
            Regex rex = new Regex(RegexBPostInternational);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Bpost International";
        }

        static string CheckNumBreLine(string trackingNumber)
        {
            Regex rex = new Regex(RegexBreLine);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Bre-Line";
        }

        /// <summary>
        /// 123456789012 matches the twelve-digit branch and 781234567890 is rejected by its
        /// lookahead; any sixteen digits match the first branch regardless of prefix.
        /// </summary>
        static string CheckNumBRT(string trackingNumber)
        {
            Regex rex = new Regex(RegexBRT);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "BRT";
        }

        static string CheckNumBTGLogistik(string trackingNumber)
        {
            return null;
        }

        static string CheckNumBurSped(string trackingNumber)
        {
            return null;
        }

        static string CheckNumBuylogic(string trackingNumber)
        {
            Regex rex = new Regex(RegexBuylogic);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Buylogic";
        }

        /// <summary>
        /// CNAB12345678901 matches the CN branch here and also passes CheckNumTechMox, so both
        /// labels come back.
        /// </summary>
        static string CheckNumCainiao(string trackingNumber)
        {
            Regex rex = new Regex(RegexCainiao);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Cainiao Global (AliExpress)";
        }

        static string CheckNumCanadaPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexCanadaPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Canada Post";
        }

        /// <summary>
        /// D123456789012345678 (D plus eighteen digits) matches; D plus seventeen digits returns
        /// null.
        /// </summary>
        static string CheckNumCanpar(string trackingNumber)
        {
            Regex rex = new Regex(RegexCanpar);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Canpar";
        }

        static string CheckNumCargoInternational(string trackingNumber)
        {
            Regex rex = new Regex(RegexCargoInternational);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Cargo International";
        }

        /// <summary>
        /// 1234-12345678 matches; 123412345678 without the hyphen returns null here, though
        /// twelve-digit checks such as CheckNumCourierCenter accept it.
        /// </summary>
        static string CheckNumCargoLine(string trackingNumber)
        {
            Regex rex = new Regex(RegexCargoLine);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Cargo Line";
        }

        static string CheckNumCaribou(string trackingNumber)
        {
            Regex rex = new Regex(RegexCaribou);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Caribou";
        }

        static string CheckNumCastores(string trackingNumber)
        {
            Regex rex = new Regex(RegexCastores);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Castores";
        }

        static string CheckNumCDLDelivers(string trackingNumber)
        {
            Regex rex = new Regex(RegexCDLDelivers);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "CDL Delivers";
        }

        static string CheckNumCeleritas(string trackingNumber)
        {
            Regex rex = new Regex(RegexCeleritas);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Celeritas";
        }

        static string CheckNumCeskaPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexCeskaPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Česká Pošta";
        }

        static string CheckNumChinaEMS(string trackingNumber)
        {
            Regex rex = new Regex(RegexChinaEMS);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "China EMS";
        }

        static string CheckNumChinaPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexChinaPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "China Post";
        }

        /// <summary>
        /// ABCDEFGHI1 matches; ABCDEFGHIJ returns null because the lookahead sees ten letters at
        /// the start.
        /// </summary>
        static string CheckNumChitChatsExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexChitChatsExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Chit Chats Express";
        }

        static string CheckNumChronoPostFR(string trackingNumber)
        {
            Regex rex = new Regex(RegexChronoPostFR);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Chronopost";
        }

        static string CheckNumChukou1(string trackingNumber)
        {
            Regex rex = new Regex(RegexChukou1);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Chukou1";
        }

        static string CheckNumCJLogisticsSG(string trackingNumber)
        {
            Regex rex = new Regex(RegexCJLogisticsSG);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "CJ Logistics (Singapore)";
        }

        static string CheckNumCJPacket(string trackingNumber)
        {
            Regex rex = new Regex(RegexCJPacket);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "CJ Packet";
        }

        static string CheckNumCNEExpress(string trackingNumber)
        {
            return null;
        }

        static string CheckNumColicoli(string trackingNumber)
        {
            Regex rex = new Regex(RegexColicoli);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Colicoli";
        }

        /// <summary>
        /// GB1234567890 returns null through the lookahead, while AB1234567890 and
        /// 12345678901234567 both return the label.
        /// </summary>
        static string CheckNumColisPrive(string trackingNumber)
        {
            Regex rex = new Regex(RegexColisPrive);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Colis Privé";
        }

        static string CheckNumColissimo(string trackingNumber)
        {
            Regex rex = new Regex(RegexColissimo);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Colissimo";
        }

        static string CheckNumCollectPlus(string trackingNumber)
        {
            return null;
        }

        static string CheckNumCorreios(string trackingNumber)
        {
            Regex rex = new Regex(RegexCorreios);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Correios";
        }

        static string CheckNumCorreosChile(string trackingNumber)
        {
            return null;
        }
        static string CheckNumCorreosES(string trackingNumber)
        {
            Regex rex = new Regex(RegexCorreosES);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Correos";
        }

        static string CheckNumCorreosExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexCorreosExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Correos Express";
        }

        static string CheckNumCorreosMexico(string trackingNumber)
        {
            return null;
        }

        static string CheckNumCorreoUruguayo(string trackingNumber)
        {
            Regex rex = new Regex(RegexCorreoUruguayo);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Correo Uruguayo";
        }
        static string CheckNumCourierCenter(string trackingNumber)
        {
            Regex rex = new Regex(RegexCourierCenter);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Courier Center";
        }

        static string CheckNumCouriersPlease(string trackingNumber)
        {
            Regex rex = new Regex(RegexCouriersPlease);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "CouriersPlease";
        }

        static string CheckNumCQL(string trackingNumber)
        {
            Regex rex = new Regex(RegexCQL);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "CQL Global";
        }

        static string CheckNumCTT(string trackingNumber)
        {
            Regex rex = new Regex(RegexCTT);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "CTT";
        }

        static string CheckNumCTTExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexCTTExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "CTT Express";
        }

        static string CheckNumCycloon(string trackingNumber)
        {
            Regex rex = new Regex(RegexCycloon);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Cycloon";
        }

        static string CheckNumCyprusPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexCyprusPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Cyprus Post";
        }

        /// <summary>
        /// 00341234567890123456 returns null here but is accepted by CheckNumDHL;
        /// 12345678901234567890 returns this label.
        /// </summary>
        static string CheckNumDachser(string trackingNumber)
        {
            Regex rex = new Regex(RegexDachser);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Dachser";
        }

        static string CheckNumDAO365(string trackingNumber)
        {
            Regex rex = new Regex(RegexDAO365);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "DAO 365";
        }

        static string CheckNumDayross(string trackingNumber)
        {
            Regex rex = new Regex(RegexDayross);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Dayross";
        }

        static string CheckNumDBSchenker(string trackingNumber)
        {
            Regex rex = new Regex(RegexDBSchenker);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "DB Schenker";
        }

        /// <summary>
        /// 771234567890 returns null; 123456789012 returns the label, as do CheckNumDPEX,
        /// CheckNumJTExpress and the other checks sharing this pattern.
        /// </summary>
        static string CheckNumDelhivery(string trackingNumber)
        {
            Regex rex = new Regex(RegexDelhivery);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Delhivery";
        }

        /// <summary>
        /// ABC123 and 123456 both match, the latter together with CheckNumBoltExpress and
        /// CheckNumUdaanExpress.
        /// </summary>
        static string CheckNumDelnext(string trackingNumber)
        {
            Regex rex = new Regex(RegexDelnext);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Delnext";
        }

        static string CheckNumDeltec(string trackingNumber)
        {
            return null;
        }

        static string CheckNumDerKurier(string trackingNumber)
        {
            Regex rex = new Regex(RegexDerKurier);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Der Kurier";
        }

        static string CheckNumDeutschePost(string trackingNumber)
        {
            return null;
        }

        /// <summary>
        /// A1B2C3D4E5F6G7H8I9J0 matches the final branch. ABCDEFGHIJKLMNOPQRS1 returns null from
        /// that branch, because its first nineteen characters are all letters and the lookahead
        /// trips.
        /// </summary>
        static string CheckNumDHL(string trackingNumber)
        {
            Regex rex = new Regex(RegexDHL);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "DHL";
        }

        static string CheckNumDicom(string trackingNumber)
        {
            Regex rex = new Regex(RegexDicom);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Dicom";
        }

        static string CheckNumDHLActiveTracing(string trackingNumber)
        {
            Regex rex = new Regex(RegexDHLActiveTracing);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "DHL Active Tracing";
        }
        static string CheckNumDHLAirFreight(string trackingNumber)
        {
            Regex rex = new Regex(RegexDHLAirFreight);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "DHL Air Freight";
        }
        static string CheckNumDHLDeliverIT(string trackingNumber)
        {
            Regex rex = new Regex(RegexDHLDeliverIT);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "DHL Deliver IT";
        }
        /// <summary>
        /// 92123456789012345678901 (twenty-three digits starting 92) is rejected by the first
        /// branch's lookahead, and 12345678901234567890123 is accepted.
        /// </summary>
        static string CheckNumDHLeCommerce(string trackingNumber)
        {
            Regex rex = new Regex(RegexDHLeCommerce);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "DHL eCommerce";
        }

        static string CheckNumDHLParcelNL(string trackingNumber)
        {
            Regex rex = new Regex(RegexDHLParcelNL);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "DHL Parcel NL";
        }

        static string CheckNumDHLParcelPL(string trackingNumber)
        {
            Regex rex = new Regex(RegexDHLParcelPL);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "DHL Parcel PL";
        }

        /// <summary>
        /// Any value returned as a match here is also matched by RegexDHL, so CheckNumDHL, called
        /// earlier, has already added its label.
        /// </summary>
        static string CheckNumDHLParcelPT(string trackingNumber)
        {
            Regex rex = new Regex(RegexDHLParcelPT);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "DHL Parcel PT";
        }

        static string CheckNumDHLSpain(string trackingNumber)
        {
            return null;
        }

        static string CheckNumDhtExpress(string trackingNumber)
        {
            return null;
        }

        static string CheckNumDinamex(string trackingNumber)
        {

            Regex rex = new Regex(RegexDinamex);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Dinamex / TForce";
        }

        static string CheckNumDirectFreightAU(string trackingNumber)
        {
            Regex rex = new Regex(RegexDirectFreightAU);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Direct Freight Australia";
        }

        /// <summary>
        /// RE123456789SE returns this label, and CheckNumPostNord later returns its own for the
        /// same value.
        /// </summary>
        static string CheckNumDirectLink(string trackingNumber)
        {
            Regex rex = new Regex(RegexDirectLink);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Direct Link";
        }

        static string CheckNumDirectLog(string trackingNumber)
        {
            Regex rex = new Regex(RegexDirectLog);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Americanas entrega";
        }

        /// <summary>
        /// 12345678901234A matches through the optional trailing letter; 12345678901234AB returns
        /// null.
        /// </summary>
        static string CheckNumDPD(string trackingNumber)
        {
            Regex rex = new Regex(RegexDPD);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "DPD";
        }

        static string CheckNumDPDat(string trackingNumber)
        {
            Regex rex = new Regex(RegexDPDat);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "DPD.at";
        }

        static string CheckNumDPDfr(string trackingNumber)
        {
            Regex rex = new Regex(RegexDPDfr);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "DPD.fr";
        }

        static string CheckNumDPDhk(string trackingNumber)
        {
            Regex rex = new Regex(RegexDPDhk);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "DPD.hk";
        }

        static string CheckNumDPDie(string trackingNumber)
        {
            Regex rex = new Regex(RegexDPDie);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "DPD.ie";
        }

        static string CheckNumDPDpl(string trackingNumber)
        {
            Regex rex = new Regex(RegexDPDpl);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "DPD.pl";
        }

        static string CheckNumDPDpt(string trackingNumber)
        {
            Regex rex = new Regex(RegexDPDpt);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "DPD.pt";
        }

        static string CheckNumDPDru(string trackingNumber)
        {
            Regex rex = new Regex(RegexDPDru);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "DPD.ru";
        }

        static string CheckNumDPDuk(string trackingNumber)
        {
            Regex rex = new Regex(RegexDPDuk);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "DPD.co.uk";
        }

        static string CheckNumDPEX(string trackingNumber)
        {
            Regex rex = new Regex(RegexDPEX);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "DPEX";
        }

        static string CheckNumDSV(string trackingNumber)
        {
            return null;
        }

        static string CheckNumDTDC(string trackingNumber)
        {
            return null;
        }

        static string CheckNumEasFlex(string trackingNumber)
        {
            Regex rex = new Regex(RegexEasFlex);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "EasFlex";
        }

        static string CheckNumEasyMail(string trackingNumber)
        {
            Regex rex = new Regex(RegexEasyMail);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Easy Mail";
        }

        static string CheckNumEcho(string trackingNumber)
        {
            Regex rex = new Regex(RegexEcho);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Echo";
        }

        static string CheckNumEcomExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexEcomExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Ecom Express";
        }

        static string CheckNumEcont(string trackingNumber)
        {
            Regex rex = new Regex(RegexEcont);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Econt/Ekhot";
        }

        static string CheckNumEcoScooting(string trackingNumber)
        {
            Regex rex = new Regex(RegexEcoScooting);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Eco Scooting";
        }

        static string CheckNumEkart(string trackingNumber)
        {
            Regex rex = new Regex(RegexEkart);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Ekart";
        }

        static string CheckNumELTA(string trackingNumber)
        {
            Regex rex = new Regex(RegexELTA);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "ELTA/ΕΛΤΑ Hellenic Post";
        }

        static string CheckNumEmiratesCargo(string trackingNumber)
        {
            Regex rex = new Regex(RegexEmiratesCargo);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Emirates Cargo";
        }

        static string CheckNumEmiratesPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexEmiratesPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Emirates Post";
        }

        static string CheckNumEmons(string trackingNumber)
        {
            return null;
        }


        static string CheckNumEMPS(string trackingNumber)
        {
            Regex rex = new Regex(RegexEMPS);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "EMPS";
        }

        static string CheckNumEntrego(string trackingNumber)
        {
            Regex rex = new Regex(RegexEntrego);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Entrego";
        }

        static string CheckNumEnvialia(string trackingNumber)
        {
            Regex rex = new Regex(RegexEnvialia);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Envialia";
        }

        static string CheckNumEPostGlobal(string trackingNumber)
        {
            Regex rex = new Regex(RegexEPostGlobal);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "ePost Global";
        }

        static string CheckNumEquick(string trackingNumber)
        {
            Regex rex = new Regex(RegexEquick);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Equick";
        }

        static string CheckNumEShipper(string trackingNumber)
        {
            Regex rex = new Regex(RegexEShipper);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "eShipper";
        }

        /// <summary>
        /// 123456789012A123456789 (twenty-two characters) matches the middle branch; the same with
        /// a leading 77 returns null.
        /// </summary>
        static string CheckNumEstafeta(string trackingNumber)
        {
            Regex rex = new Regex(RegexEstafeta);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Estafeta";
        }

        static string CheckNumEstesExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexEstesExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Estes Express";
        }

        static string CheckNumEthiopianAirlinesCargo(string trackingNumber)
        {
            Regex rex = new Regex(RegexEthiopianAirlinesCargo);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Ethiopian Airlines Cargo";
        }

        static string CheckNumEurodis(string trackingNumber)
        {
            Regex rex = new Regex(RegexEurodis);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Eurodis";
        }

        static string CheckNumEvri(string trackingNumber)
        {
            Regex rex = new Regex(RegexEvri);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Evri";
        }

        static string CheckNumExpeditors(string trackingNumber)
        {
            Regex rex = new Regex(RegexExpeditors);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Expeditors";
        }

        static string CheckNumExpressOne(string trackingNumber)
        {
            Regex rex = new Regex(RegexExpressOne);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Express One";
        }

        static string CheckNumFanCourier(string trackingNumber)
        {
            Regex rex = new Regex(RegexFanCourier);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Fan Courier";
        }

        static string CheckNumFastwayAustralia(string trackingNumber)
        {
            Regex rex = new Regex(RegexFastwayAustralia);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Fastway Australia";
        }

        static string CheckNumFastwayIreland(string trackingNumber)
        {
            return null;
        }

        static string CheckNumFastwayNewZealand(string trackingNumber)
        {
            return null;
        }

        static string CheckNumFedex(string trackingNumber)
        {
            Regex rex = new Regex(RegexFedex);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "FedEx";
        }

        static string CheckNumFedexCrossBorder(string trackingNumber)
        {
            Regex rex = new Regex(RegexFedexCrossBorder);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "FedEx Cross Border";
        }

        static string CheckNumFedexFR(string trackingNumber)
        {
            Regex rex = new Regex(RegexFedexFR);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "FedEx France (Tatex)";
        }

        static string CheckNumFedexPL(string trackingNumber)
        {
            Regex rex = new Regex(RegexFedexPL);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "FedEx Polska";
        }

        static string CheckNumFedexUK(string trackingNumber)
        {
            Regex rex = new Regex(RegexFedexUK);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "FedEx UK";
        }

        static string CheckNumFercam(string trackingNumber)
        {
            Regex rex = new Regex(RegexFercam);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Fercam";
        }

        static string CheckNumFirstFlight(string trackingNumber)
        {
            return null;
        }

        static string CheckNumFleetOptics(string trackingNumber)
        {
            Regex rex = new Regex(RegexFleetOptics);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Fleet Optics";
        }

        static string CheckNumFlyt(string trackingNumber)
        {
            return null;
        }

        static string CheckNumForwardAir(string trackingNumber)
        {
            Regex rex = new Regex(RegexForwardAir);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Forward Air";
        }

        static string CheckNumGati(string trackingNumber)
        {
            Regex rex = new Regex(RegexGati);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Gati";
        }

        static string CheckNumGeis(string trackingNumber)
        {
            Regex rex = new Regex(RegexGeis);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Geis Logistics";
        }

        static string CheckNumGEL(string trackingNumber)
        {
            Regex rex = new Regex(RegexGEL);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "GEL Express Logistik";
        }

        static string CheckNumGeodis(string trackingNumber)
        {
            return null;
        }

        static string CheckNumGFE(string trackingNumber)
        {
            Regex rex = new Regex(RegexGFE);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "GFE - Ground Freight Expeditors";
        }

        static string CheckNumGFSExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexGFSExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "GFS Express";
        }

        static string CheckNumGlobalPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexGlobalPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "GlobalPost";
        }

        static string CheckNumGlobegistics(string trackingNumber)
        {
            return null;
        }

        /// <summary>
        /// KI123456789 returns null here because the lookahead rejects the KI prefix, and
        /// CheckNumLeopards returns its label for the same value.
        /// </summary>
        static string CheckNumGLS(string trackingNumber)
        {
            Regex rex = new Regex(RegexGLS);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "GLS";
        }

        static string CheckNumGLSNederland(string trackingNumber)
        {
            Regex rex = new Regex(RegexGLSNederland);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "GLS Nederland";
        }

        static string CheckNumGLSSpain(string trackingNumber)
        {
            Regex rex = new Regex(RegexGLSSpain);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "GLS Spain";
        }

        static string CheckNumGo(string trackingNumber)
        {
            Regex rex = new Regex(RegexGo);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Go! (General Overnight)";
        }

        static string CheckNumGoBolt(string trackingNumber)
        {
            Regex rex = new Regex(RegexGoBolt);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "GoBolt";
        }

        static string CheckNumGoGoXpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexGoGoXpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "GoGo Xpress";
        }

        static string CheckNumGollog(string trackingNumber)
        {
            Regex rex = new Regex(RegexGollog);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Gollog";
        }

        static string CheckNumHayPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexHayPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Haypost (Armenia Post)";
        }

        static string CheckNumGuangChi(string trackingNumber)
        {
            Regex rex = new Regex(RegexGuangChi);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "GuangChi Express";
        }

        static string CheckNumHapagLloyd(string trackingNumber)
        {
            Regex rex = new Regex(RegexHapagLloyd);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Hapag Lloyd";
        }

        /// <summary>
        /// 7712345678901 returns null from every branch, while 77123456789012 matches the unguarded
        /// fourteen-digit branch.
        /// </summary>
        static string CheckNumHermes(string trackingNumber)
        {
            Regex rex = new Regex(RegexHermes);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Hermes";
        }

        static string CheckNumHermes2Mann(string trackingNumber)
        {
            Regex rex = new Regex(RegexHermes2Mann);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Hermes 2-Mann-Handling";
        }

        static string CheckNumHolland(string trackingNumber)
        {
            Regex rex = new Regex(RegexHolland);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Holland";
        }

        static string CheckNumHermesDE(string trackingNumber)
        {
            Regex rex = new Regex(RegexHermesDE);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Hermes DE";
        }

        static string CheckNumHongKongPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexHongKongPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "HongKong Post";
        }

        static string CheckNumHrvatskaPosta(string trackingNumber)
        {
            Regex rex = new Regex(RegexHrvatskaPosta);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Hrvatska Pošta";
        }

        static string CheckNumHuaHanLogistics(string trackingNumber)
        {
            Regex rex = new Regex(RegexHuaHanLogistics);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Hua Han Logistics";
        }

        /// <summary>
        /// KQX123456 returns this label, and CheckNumTNT returns null for it because of its KQX
        /// lookahead.
        /// </summary>
        static string CheckNumHunterExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexHunterExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Hunter Express";
        }

        static string CheckNumICCWorldwide(string trackingNumber)
        {
            return null;
        }

        static string CheckNumIDSLogistik(string trackingNumber)
        {
            Regex rex = new Regex(RegexIDSLogistik);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "IDS Logistik";
        }

        static string CheckNumIQuickFish(string trackingNumber)
        {
            Regex rex = new Regex(RegexIQuickFish);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Iquickfish";
        }

        static string CheckNumIllox(string trackingNumber)
        {
            Regex rex = new Regex(RegexIllox);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Iloxx";
        }

        static string CheckNumIML(string trackingNumber)
        {
            Regex rex = new Regex(RegexIML);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "IML";
        }

        static string CheckNumIMXPostal(string trackingNumber)
        {
            Regex rex = new Regex(RegexIMXPostal);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "IMX Postal";
        }

        static string CheckNumInPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexInPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "InPost";
        }

        static string CheckNumIntelcom(string trackingNumber)
        {
            Regex rex = new Regex(RegexIntelcom);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Intelcom";
        }

        static string CheckNumInterparcel(string trackingNumber)
        {
            Regex rex = new Regex(RegexInterparcel);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Interparcel";
        }

        static string CheckNumIsraelPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexIsraelPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Israel Post";
        }

        static string CheckNumJapanPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexJapanPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Japan Post";
        }

        static string CheckNumJerseyPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexJerseyPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Jersey Post";
        }

        static string CheckNumJohnnyAirCargo(string trackingNumber)
        {
            Regex rex = new Regex(RegexJohnnyAirCargo);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Johnny Air Cargo";
        }

        static string CheckNumJNE(string trackingNumber)
        {
            Regex rex = new Regex(RegexJNE);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "JNE";
        }

        static string CheckNumJTExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexJTExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "J&T Express";
        }

        static string CheckNumKoreaPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexKoreaPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Korea Post";
        }

        /// <summary>
        /// Shares its pattern with CheckNumDAO365, CheckNumSwissPostCargo and CheckNumZhiteng, so
        /// each of them returns a label for the same twenty-digit inputs.
        /// </summary>
        static string CheckNumKuhneNagel(string trackingNumber)
        {
            Regex rex = new Regex(RegexKuhneNagel);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Kühne+Nagel";
        }

        static string CheckNumKWTExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexKWTExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "KWT Express";
        }

        static string CheckNumLandmark(string trackingNumber)
        {
            Regex rex = new Regex(RegexLandmark);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Landmark";
        }

        static string CheckNumLaosPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexLaosPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Laos Post";
        }

        static string CheckNumLaPoste(string trackingNumber)
        {
            Regex rex = new Regex(RegexLaPoste);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "La Poste";
        }

        static string CheckNumLaserShip(string trackingNumber)
        {
            Regex rex = new Regex(RegexLaserShip);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Lasership";
        }

        static string CheckNumLatvijasPastas(string trackingNumber)
        {
            Regex rex = new Regex(RegexLatvijasPastas);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Latvijas Pasts";
        }

        static string CheckNumLazada(string trackingNumber)
        {
            Regex rex = new Regex(RegexLazada);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Lazada";
        }

        static string CheckNumLBCExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexLBCExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "LBC Express";
        }

        static string CheckNumLDTGYL(string trackingNumber)
        {
            Regex rex = new Regex(RegexLDTGYL);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "LDTGYL";
        }

        static string CheckNumLeopards(string trackingNumber)
        {
            Regex rex = new Regex(RegexLeopards);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Leopards";
        }

        static string CheckNumLTianExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexLTianExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "LTian Express";
        }

        static string CheckNumLietuvosPastas(string trackingNumber)
        {
            Regex rex = new Regex(RegexLietuvosPastas);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Lietuvos Paštas";
        }

        static string CheckNumLoggi(string trackingNumber)
        {
            Regex rex = new Regex(RegexLoggi);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Loggi";
        }

        /// <summary>
        /// DPT123456 returns this label; CheckNumTNT returns null for the same value through its
        /// DPT lookahead.
        /// </summary>
        static string CheckNumLontexCargo(string trackingNumber)
        {
            Regex rex = new Regex(RegexLontexCargo);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Lontex Cargo";
        }

        static string CheckNumLoomisExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexLoomisExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Loomis Express";
        }

        static string CheckNumLSO(string trackingNumber)
        {
            Regex rex = new Regex(RegexLSO);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "LSO";
        }

        static string CheckNumLufthansa(string trackingNumber)
        {
            Regex rex = new Regex(RegexLufthansa);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Lufthansa Cargo";
        }

        static string CheckNumLuxembourgPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexLuxembourgPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Luxembourg Post";
        }

        static string CheckNumLynden(string trackingNumber)
        {
            Regex rex = new Regex(RegexLynden);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Lynden";
        }

        static string CheckNumMagyarPosta(string trackingNumber)
        {
            Regex rex = new Regex(RegexMagyarPosta);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Magyar Posta Hungary";
        }

        static string CheckNumMailAmericas(string trackingNumber)
        {
            Regex rex = new Regex(RegexMailAmericas);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Mail Americas";
        }

        static string CheckNumMainFreight(string trackingNumber)
        {
            Regex rex = new Regex(RegexMainFreight);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Mainfreight";
        }

        static string CheckNumMasKargo(string trackingNumber)
        {
            Regex rex = new Regex(RegexMasKargo);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Mas Kargo";
        }

        /// <summary>
        /// MH123456789FI returns this label, and CheckNumPosti returns null for it because its M
        /// branch rejects MH.
        /// </summary>
        static string CheckNumMatkahuolto(string trackingNumber)
        {
            Regex rex = new Regex(RegexMatkahuolto);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Matkahuolto";
        }

        static string CheckNumMeest(string trackingNumber)
        {
            Regex rex = new Regex(RegexMeest);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Meest";
        }

        static string CheckNumMeestExpressUkr(string trackingNumber)
        {
            return null;
        }

        static string CheckNumMiusonExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexMiusonExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Miuson Express";
        }

        static string CheckNumMondialRelay(string trackingNumber)
        {
            Regex rex = new Regex(RegexMondialRelay);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Mondial Relay";
        }

        static string CheckNumMoroccoPost(string trackingNumber)
        {
            return null;
        }

        static string CheckNumMRW(string trackingNumber)
        {
            Regex rex = new Regex(RegexMRW);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "MRW";
        }

        static string CheckNumMSC(string trackingNumber)
        {
            Regex rex = new Regex(RegexMSC);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "MSC";
        }

        static string CheckNumMySEKO(string trackingNumber)
        {
            return null;
        }

        /// <summary>
        /// 1234/12345678 matches; 1234-12345678 returns null here but matches CheckNumCargoLine.
        /// </summary>
        static string CheckNumNacex(string trackingNumber)
        {
            Regex rex = new Regex(RegexNacex);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Nacex";
        }

        static string CheckNumNaqelExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexNaqelExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Naqel Express";
        }

        static string CheckNumNationex(string trackingNumber)
        {
            Regex rex = new Regex(RegexNationex);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Nationex";
        }

        static string CheckNumNexive(string trackingNumber)
        {
            Regex rex = new Regex(RegexNexive);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Nexive";
        }

        static string CheckNumNewgistics(string trackingNumber)
        {
            Regex rex = new Regex(RegexNewgistics);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Newgistics";
        }

        static string CheckNumNewZealandPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexNewZealandPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "New Zealand Post";
        }

        static string CheckNumNightline(string trackingNumber)
        {
            return null;
        }

        static string CheckNumNinjaVanPH(string trackingNumber)
        {
            Regex rex = new Regex(RegexNinjaVanPH);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Ninja Van (Philippines)";
        }

        static string CheckNumNinjaVanSG(string trackingNumber)
        {
            Regex rex = new Regex(RegexNinjaVanSG);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Ninja Van (Singapore)";
        }

        static string CheckNumNorks(string trackingNumber)
        {
            Regex rex = new Regex(RegexNorks);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Norks Global";
        }

        static string CheckNumNovaPoshta(string trackingNumber)
        {
            return null;
        }

        static string CheckNumOCSWorldwide(string trackingNumber)
        {
            Regex rex = new Regex(RegexOCSWorldwide);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "OCS Worldwide";
        }

        static string CheckNumOldDominion(string trackingNumber)
        {
            Regex rex = new Regex(RegexOldDominion);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Old Dominion";
        }

        static string CheckNumOmanPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexOmanPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Oman Post";
        }

        static string CheckNumOmniParcel(string trackingNumber)
        {
            return null;
        }

        static string CheckNumOnTrac(string trackingNumber)
        {
            Regex rex = new Regex(RegexOnTrac);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "OnTrac";
        }

        static string CheckNumOptima(string trackingNumber)
        {
            Regex rex = new Regex(RegexOptima);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Optima";
        }

        static string CheckNumOrangeConnex(string trackingNumber)
        {
            Regex rex = new Regex(RegexOrangeConnex);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Orange Connex / Speedpak";
        }

        static string CheckNumOSMWorldwide(string trackingNumber)
        {
            Regex rex = new Regex(RegexOSMWorldwide);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "OSM Worldwide";
        }

        static string CheckNumPaack(string trackingNumber)
        {
            Regex rex = new Regex(RegexPaack);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Paack";
        }

        static string CheckNumPacklink(string trackingNumber)
        {
            Regex rex = new Regex(RegexPacklink);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Packlink";
        }

        static string CheckNumPackliPunkt(string trackingNumber)
        {
            Regex rex = new Regex(RegexPackliPunkt);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Päckli Punkt";
        }

        static string CheckNumPaczkawRuchu(string trackingNumber)
        {
            Regex rex = new Regex(RegexPaczkawRuchu);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "ORLEN Paczka";
        }

        static string CheckNumPakistanPost(string trackingNumber)
        {
            return null;
        }

        static string CheckNumPakTrac(string trackingNumber)
        {
            Regex rex = new Regex(RegexPakTrac);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "PakTrac (eTotal)";
        }

        static string CheckNumPallexItalia(string trackingNumber)
        {
            Regex rex = new Regex(RegexPallexItalia);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Pallex Italia";
        }

        static string CheckNumPaquetexpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexPaquetexpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Paquetexpress";
        }

        static string CheckNumPanAsia(string trackingNumber)
        {
            Regex rex = new Regex(RegexPanAsia);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Gearbest - Panasia";
        }

        static string CheckNumParcel2Go(string trackingNumber)
        {
            Regex rex = new Regex(RegexParcel2Go);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Parcel2Go";
        }

        static string CheckNumParcelForce(string trackingNumber)
        {
            Regex rex = new Regex(RegexParcelForce);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Parcel Force";
        }

        static string CheckNumParcelHero(string trackingNumber)
        {
            Regex rex = new Regex(RegexParcelHero);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Parcel Hero";
        }

        static string CheckNumPassMyParcel(string trackingNumber)
        {
            Regex rex = new Regex(RegexPassMyParcel);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Pass my Parcel";
        }

        static string CheckNumPassport(string trackingNumber)
        {
            Regex rex = new Regex(RegexPassport);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Passport";
        }

        static string CheckNumPCFCorp(string trackingNumber)
        {
            Regex rex = new Regex(RegexPCFCorp);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "PCF Corp";
        }

        static string CheckNumPFLogistics(string trackingNumber)
        {
            Regex rex = new Regex(RegexPFLogistics);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "PFL";
        }

        static string CheckNumPhilPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexPhilPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "PhilPost";
        }

        static string CheckNumPiggyShip(string trackingNumber)
        {
            Regex rex = new Regex(RegexPiggyShip);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "PiggyShip";
        }

        static string CheckNumPilot(string trackingNumber)
        {
            Regex rex = new Regex(RegexPilot);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Pilot";
        }

        static string CheckNumPitneyBowes(string trackingNumber)
        {
            Regex rex = new Regex(RegexPitneyBowes);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Pitney Bowes";
        }

        static string CheckNumPlanzerPaket(string trackingNumber)
        {
            Regex rex = new Regex(RegexPlanzerPaket);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Planzer Paket";
        }

        /// <summary>
        /// 0012345678901234567 matches the 00 branch; 00341234567890123456 returns null here and is
        /// left to CheckNumDHL.
        /// </summary>
        static string CheckNumPocztaPolska(string trackingNumber)
        {
            Regex rex = new Regex(RegexPocztaPolska);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Poczta Polska";
        }

        /// <summary>
        /// SYBAX12345678 returns this label through the SY branch; CheckNumSytrack also returns its
        /// label for that value.
        /// </summary>
        static string CheckNumPosMalaysia(string trackingNumber)
        {
            Regex rex = new Regex(RegexPosMalaysia);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Pos Malaysia / Pos Laju";
        }

        static string CheckNumPostaMoldovei(string trackingNumber)
        {
            Regex rex = new Regex(RegexPostaMoldovei);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Posta Moldovei";
        }

        static string CheckNumPostaPlus(string trackingNumber)
        {
            Regex rex = new Regex(RegexPostaPlus);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "PostaPlus";
        }

        static string CheckNumPostaSlovenije(string trackingNumber)
        {
            Regex rex = new Regex(RegexPostaSlovenije);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Pošta Slovenije";
        }

        static string CheckNumPostaSlovenska(string trackingNumber)
        {
            Regex rex = new Regex(RegexPostaSlovenska);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Pošta Slovenská";
        }

        /// <summary>
        /// 285123A123456 returns this label, and CheckNumTWSExpress returns null for the same value
        /// through its 285 lookahead.
        /// </summary>
        static string CheckNumPosteItaliane(string trackingNumber)
        {
            Regex rex = new Regex(RegexPosteItaliane);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Poste Italiane / SDA";
        }

        static string CheckNumPostenNorge(string trackingNumber)
        {
            Regex rex = new Regex(RegexPostenNorge);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Posten Norge / Bring";
        }

        static string CheckNumPostesrpske(string trackingNumber)
        {
            return null;
        }

        /// <summary>
        /// MX, a letter, nine digits and XX matches the MX branch; JJFIA123456789 (JJFI, one letter
        /// and nine digits) matches the last branch.
        /// </summary>
        static string CheckNumPosti(string trackingNumber)
        {
            Regex rex = new Regex(RegexPosti);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Posti";
        }

        /// <summary>
        /// Every value accepted here is also accepted by CheckNumSpeedPost, because that pattern
        /// repeats all six branches.
        /// </summary>
        static string CheckNumPostIndia(string trackingNumber)
        {
            Regex rex = new Regex(RegexPostIndia);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Post India";
        }

        static string CheckNumPostIran(string trackingNumber)
        {
            Regex rex = new Regex(RegexPostIran);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "IRPost";
        }

        static string CheckNumPostNL(string trackingNumber)
        {
            Regex rex = new Regex(RegexPostNL);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "PostNL";
        }

        static string CheckNumPostNord(string trackingNumber)
        {
            Regex rex = new Regex(RegexPostNord);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Postnord";
        }

        static string CheckNumPostSerbia(string trackingNumber)
        {
            Regex rex = new Regex(RegexPostSerbia);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Post Serbia";
        }

        static string CheckNumPosturinn(string trackingNumber)
        {
            return null;
        }

        static string CheckNumPostPlus(string trackingNumber)
        {
            return null;
        }

        static string CheckNumPrimeTime(string trackingNumber)
        {
            Regex rex = new Regex(RegexPrimeTime);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "PrimeTime";
        }

        static string CheckNumPTS(string trackingNumber)
        {
            return null;
        }

        static string CheckNumPTT(string trackingNumber)
        {
            Regex rex = new Regex(RegexPTT);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "PTT Turkish Post";
        }

        /// <summary>
        /// ABC123456789 matches the three-letter branch, and CheckNumTNT accepts the same value
        /// through its three-letter, nine-digit form.
        /// </summary>
        static string CheckNumPurolator(string trackingNumber)
        {
            Regex rex = new Regex(RegexPurolator);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Purolator";
        }

        static string CheckNumPuroPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexPuroPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "PuroPost";
        }

        static string CheckNumQatarAirways(string trackingNumber)
        {
            Regex rex = new Regex(RegexQatarAirways);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Qatar Airways Cargo";
        }

        static string CheckNumQuantium(string trackingNumber)
        {
            return null;
        }

        static string CheckNumRaben(string trackingNumber)
        {
            Regex rex = new Regex(RegexRaben);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Raben";
        }

        static string CheckNumRapidPoste(string trackingNumber)
        {
            return null;
        }

        static string CheckNumRedur(string trackingNumber)
        {
            return null;
        }

        static string CheckNumRedyser(string trackingNumber)
        {
            Regex rex = new Regex(RegexRedyser);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Redyser";
        }

        static string CheckNumRelaisColis(string trackingNumber)
        {
            Regex rex = new Regex(RegexRelaisColis);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Relais Colis";
        }

        static string CheckNumRincos(string trackingNumber)
        {
            Regex rex = new Regex(RegexRincos);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Rincos";
        }

        static string CheckNumRLCarriers(string trackingNumber)
        {
            Regex rex = new Regex(RegexRLCarriers);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "R+L Carriers";
        }

        static string CheckNumRoadrunnerFreight(string trackingNumber)
        {
            Regex rex = new Regex(RegexRoadrunnerFreight);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Roadrunner Freight";
        }

        static string CheckNumRoyalMail(string trackingNumber)
        {
            Regex rex = new Regex(RegexRoyalMail);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Royal Mail";
        }

        static string CheckNumRoyalShipments(string trackingNumber)
        {
            Regex rex = new Regex(RegexRoyalShipments);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Royal Shipments";
        }

        static string CheckNumRussianPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexRussianPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Russian Post";
        }

        static string CheckNumSaia(string trackingNumber)
        {
            Regex rex = new Regex(RegexSaia);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Saia";
        }

        static string CheckNumSagawa(string trackingNumber)
        {
            Regex rex = new Regex(RegexSagawa);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Sagawa";
        }

        static string CheckNumSaudiaCargo(string trackingNumber)
        {
            Regex rex = new Regex(RegexSaudiaCargo);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Saudia Cargo";
        }

        static string CheckNumSaudiPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexSaudiPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Saudi Post";
        }

        static string CheckNumSefl(string trackingNumber)
        {
            Regex rex = new Regex(RegexSefl);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "SouthEastern Freight Lines (Sefl)";
        }

        static string CheckNumSending(string trackingNumber)
        {
            Regex rex = new Regex(RegexSending);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Sending";
        }

        static string CheckNumSendle(string trackingNumber)
        {
            Regex rex = new Regex(RegexSendle);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Sendle";
        }

        static string CheckNumSendX(string trackingNumber)
        {
            Regex rex = new Regex(RegexSendX);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Skroutz";
        }

        /// <summary>
        /// AB-12CD-34EF matches the hyphenated branch; the same characters without hyphens return
        /// null.
        /// </summary>
        static string CheckNumSeur(string trackingNumber)
        {
            Regex rex = new Regex(RegexSeur);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "SEUR";
        }

        static string CheckNumSFC(string trackingNumber)
        {
            Regex rex = new Regex(RegexSFC);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "SFC";
        }

        /// <summary>
        /// SF1234567890123 matches the SF branch here and in CheckNumSFExpressInternational, so
        /// both labels come back.
        /// </summary>
        static string CheckNumSFExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexSFExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "SF Express";
        }

        static string CheckNumSFExpressInternational(string trackingNumber)
        {
            Regex rex = new Regex(RegexSFExpressInternational);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "SF Express International";
        }

        static string CheckNumShadowFax(string trackingNumber)
        {
            Regex rex = new Regex(RegexShadowFax);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Shadowfax";
        }

        static string CheckNumShopeeXpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexShopeeXpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Shopee Xpress Philippines";
        }

        static string CheckNumShreeMaruti(string trackingNumber)
        {
            Regex rex = new Regex(RegexShreeMaruti);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Shree Maruti";
        }

        static string CheckNumShreeTirupati(string trackingNumber)
        {
            Regex rex = new Regex(RegexShreeTirupati);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Shree Tirupati";
        }

        static string CheckNumSIACargo(string trackingNumber)
        {
            Regex rex = new Regex(RegexSIACargo);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Singapore Airlines Cargo";
        }

        static string CheckNumSingaporePost(string trackingNumber)
        {
            Regex rex = new Regex(RegexSingaporePost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Singapore Post";
        }

        static string CheckNumSkyKing(string trackingNumber)
        {
            Regex rex = new Regex(RegexSkyKing);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "SkyKing";
        }

        static string CheckNumSkynet(string trackingNumber)
        {
            return null;
        }

        static string CheckNumSMSA(string trackingNumber)
        {
            Regex rex = new Regex(RegexSMSA);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "SMSA";
        }

        static string CheckNumSpeedAF(string trackingNumber)
        {
            Regex rex = new Regex(RegexSpeedAF);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "SpeedAF";
        }

        static string CheckNumSpeeDee(string trackingNumber)
        {
            Regex rex = new Regex(RegexSpeeDee);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Spee-Dee";
        }

        static string CheckNumSpeedex(string trackingNumber)
        {
            Regex rex = new Regex(RegexSpeedex);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Speedex";
        }

        static string CheckNumSpeedPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexSpeedPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "SpeedPost";
        }

        static string CheckNumSpeedX(string trackingNumber)
        {
            Regex rex = new Regex(RegexSpeedX);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "SpeedX";
        }

        static string CheckNumSpring(string trackingNumber)
        {
            return null;
        }

        static string CheckNumSpeedybg(string trackingNumber)
        {
            Regex rex = new Regex(RegexSpeedybg);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Speedy.bg";
        }

        static string CheckNumSPExpress(string trackingNumber)
        {
            return null;
        }

        static string CheckNumStallionExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexStallionExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Stallion Express";
        }

        static string CheckNumStarTrack(string trackingNumber)
        {
            Regex rex = new Regex(RegexStarTrack);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "StarTrack";
        }

        static string CheckNumStarTrackExpress(string trackingNumber)
        {
            return null;
        }

        static string CheckNumStone3PL(string trackingNumber)
        {
            Regex rex = new Regex(RegexStone3PL);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Stone3PL";
        }

        static string CheckNumSuzhan(string trackingNumber)
        {
            Regex rex = new Regex(RegexSuzhan);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Suzhan";
        }

        static string CheckNumSwiship(string trackingNumber)
        {
            return null;
        }

        static string CheckNumSwissPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexSwissPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Swiss Post";
        }

        static string CheckNumSwissPostCargo(string trackingNumber)
        {
            Regex rex = new Regex(RegexSwissPostCargo);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Swiss Post Cargo";
        }

        /// <summary>
        /// SY12345678901, SYAB123456789 and SYBAX12345678 each match one of the three branches.
        /// </summary>
        static string CheckNumSytrack(string trackingNumber)
        {
            Regex rex = new Regex(RegexSytrack);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Sytrack";
        }

        static string CheckNumSzQingbei(string trackingNumber)
        {
            Regex rex = new Regex(RegexSzQingbei);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Shenzhen Qingbei";
        }

        static string CheckNumTaiwanPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexTaiwanPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Taiwan Post";
        }

        static string CheckNumTaxydromiki(string trackingNumber)
        {
            Regex rex = new Regex(RegexTaxydromiki);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Taxydromiki - Ταχυδρομική";
        }

        static string CheckNumTCS(string trackingNumber)
        {
            Regex rex = new Regex(RegexTCS);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "TCS";
        }

        static string CheckNumTDN(string trackingNumber)
        {
            Regex rex = new Regex(RegexTDN);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "TDN";
        }

        /// <summary>
        /// MABC123456 returns this label, and CheckNumChitChatsExpress also returns its label for
        /// the same ten characters.
        /// </summary>
        static string CheckNumTeamGlobalExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexTeamGlobalExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Team Global Express";
        }

        static string CheckNumTechMox(string trackingNumber)
        {
            Regex rex = new Regex(RegexTechMox);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "TechMox";
        }

        static string CheckNumTFMXpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexTFMXpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "TFM Xpress";
        }

        static string CheckNumThailandPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexThailandPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Thailand Post";
        }

        static string CheckNumTianma(string trackingNumber)
        {
            Regex rex = new Regex(RegexTianma);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Shenzhen Tianma";
        }

        static string CheckNumTIG(string trackingNumber)
        {
            Regex rex = new Regex(RegexTIG);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "TIG Freight";
        }

        static string CheckNumTipsa(string trackingNumber)
        {
            Regex rex = new Regex(RegexTipsa);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Tipsa";
        }

        /// <summary>
        /// ABC1234567 matches the three-letter branch, while KQX123456 and DPT123456 are turned
        /// away by the lookaheads. AB12345678 matches the two-letter branch.
        /// </summary>
        static string CheckNumTNT(string trackingNumber)
        {
            Regex rex = new Regex(RegexTNT);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "TNT";
        }

        static string CheckNumTNTau(string trackingNumber)
        {
            return null;
        }

        static string CheckNumTNTfr(string trackingNumber)
        {
            Regex rex = new Regex(RegexTNTfr);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "TNT.fr";
        }

        static string CheckNumTollIPEC(string trackingNumber)
        {
            return null;
        }

        static string CheckNumTongaPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexTongaPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Tonga Post";
        }

        static string CheckNumTopyou(string trackingNumber)
        {
            Regex rex = new Regex(RegexTopyou);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "TopYou";
        }

        static string CheckNumTourline(string trackingNumber)
        {
            return null;
        }

        static string CheckNumTPC(string trackingNumber)
        {
            return null;
        }

        static string CheckNumTrackon(string trackingNumber)
        {
            Regex rex = new Regex(RegexTrackon);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Trackon";
        }

        static string CheckNumTrakPak(string trackingNumber)
        {
            return null;
        }

        static string CheckNumTransMission(string trackingNumber)
        {
            Regex rex = new Regex(RegexTransMission);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Trans-Mission";
        }

        static string CheckNumTransOFlex(string trackingNumber)
        {
            Regex rex = new Regex(RegexTransOFlex);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Trans-o-Flex";
        }

        static string CheckNumTurkishAirlines(string trackingNumber)
        {
            Regex rex = new Regex(RegexTurkishAirlines);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Turkish Airlines Cargo";
        }

        /// <summary>
        /// 123456A123456 matches the first branch; 285123A123456 does not, and 123456789 matches
        /// the nine-digit branch.
        /// </summary>
        static string CheckNumTWSExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexTWSExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "TWS Express";
        }

        static string CheckNumUBI(string trackingNumber)
        {
            Regex rex = new Regex(RegexUBI);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "UBI";
        }

        static string CheckNumUdaanExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexUdaanExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Udaan Express";
        }

        static string CheckNumUKMail(string trackingNumber)
        {
            Regex rex = new Regex(RegexUKMail);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "UK Mail";
        }

        static string CheckNumUkrPoshta(string trackingNumber)
        {
            return null;
        }

        static string CheckNumUniversalPostalUnion(string trackingNumber)
        {
            return null;
        }

        static string CheckNumUniUni(string trackingNumber)
        {
            Regex rex = new Regex(RegexUniUni);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "UniUni";
        }

        /// <summary>
        /// 1ZAB12CD3456789012 matches the 1Z branch; MI1234567 (MI plus seven digits) is the
        /// shortest value the MI branch accepts.
        /// </summary>
        static string CheckNumUPS(string trackingNumber)
        {
            Regex rex = new Regex(RegexUPS);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "UPS";
        }

        static string CheckNumUPSAccessPoint(string trackingNumber)
        {
            Regex rex = new Regex(RegexUPSAccessPoint);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "UPS Access Point (Kiala)";
        }

        static string CheckNumUPSiParcel(string trackingNumber)
        {
            Regex rex = new Regex(RegexUPSiParcel);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "UPS i-Parcel";
        }

        static string CheckNumUrvaam(string trackingNumber)
        {
            Regex rex = new Regex(RegexUrvaam);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Urvaam";
        }

        /// <summary>
        /// 9400 1234 5678 9012 3456 78 matches the first spaced branch because GetAutoParsers trims
        /// only outer whitespace. 9400123456789012345678 (twenty-two digits) matches the unspaced
        /// ^94[0-9]{20}$ branch.
        /// </summary>
        static string CheckNumUSPS(string trackingNumber)
        {
            Regex rex = new Regex(RegexUSPS);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "USPS";
        }

        static string CheckNumVietnamPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexVietnamPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Vietnam Post";
        }

        static string CheckNumWanbExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexWanbExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "WanbExpress";
        }

        static string CheckNumWeLogistics(string trackingNumber)
        {
            Regex rex = new Regex(RegexWeLogistics);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "WE Logistics";
        }
        static string CheckNumWinit(string trackingNumber)
        {
            Regex rex = new Regex(RegexWinit);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Winit";
        }

        /// <summary>
        /// 81234567890 (8 plus ten digits) matches the first branch and also the eleven-digit
        /// checks such as CheckNum17Post.
        /// </summary>
        static string CheckNumWishPost(string trackingNumber)
        {
            Regex rex = new Regex(RegexWishPost);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "WishPost";
        }

        static string CheckNumWnDirect(string trackingNumber)
        {
            Regex rex = new Regex(RegexWnDirect);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "WnDirect";
        }

        static string CheckNumWowExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexWowExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Wow Express";
        }

        static string CheckNumXDELogistics(string trackingNumber)
        {
            Regex rex = new Regex(RegexXDELogistics);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "XDE Logistics";
        }

        static string CheckNumXDP(string trackingNumber)
        {
            return null;
        }

        static string CheckNumXPO(string trackingNumber)
        {
            return null;
        }

        static string CheckNumXpressBees(string trackingNumber)
        {
            Regex rex = new Regex(RegexXpressBees);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "XpressBees";
        }

        static string CheckNumYamato(string trackingNumber)
        {
            Regex rex = new Regex(RegexYamato);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Kuroneko Yamato";
        }

        static string CheckNumYanwen(string trackingNumber)
        {
            Regex rex = new Regex(RegexYanwen);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Yanwen Express";
        }

        static string CheckNumYDH(string trackingNumber)
        {
            Regex rex = new Regex(RegexYDH);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "YDH";
        }

        /// <summary>
        /// JD1234567890123456 (eighteen characters) matches the JD branch, and JJD1234567890123456
        /// (nineteen) matches the JJD branch.
        /// </summary>
        static string CheckNumYodel(string trackingNumber)
        {
            Regex rex = new Regex(RegexYodel);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Yodel";
        }

        static string CheckNumYRC(string trackingNumber)
        {
            return null;
        }

        static string CheckNumYTO(string trackingNumber)
        {
            Regex rex = new Regex(RegexYTO);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "YTO Express";
        }

        static string CheckNumYundaExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexYundaExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Yunda Express";
        }

        static string CheckNumYunExpress(string trackingNumber)
        {
            Regex rex = new Regex(RegexYunExpress);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Yun Express";
        }

        /// <summary>
        /// 1ABCDEFGH12345678Z matches: 1, sixteen letters or digits, then a letter.
        /// </summary>
        static string CheckNumZeleris(string trackingNumber)
        {
            Regex rex = new Regex(RegexZeleris);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Zeleris";
        }

        /// <summary>
        /// 00341234567890123456 returns null through the lookahead; any other twenty-digit value
        /// returns this label along with CheckNumDAO365 and CheckNumKuhneNagel.
        /// </summary>
        static string CheckNumZhiteng(string trackingNumber)
        {
            Regex rex = new Regex(RegexZhiteng);

            if (!rex.Match(trackingNumber).Success)
            {
                return null;
            }

            return "Zhiteng";
        }

    }
}
