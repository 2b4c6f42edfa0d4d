/*
 * Guesses which delivery providers a tracking number could belong to by testing it against a long,
 * fixed series of regular-expression checks, and also acts as a provider of its own that has no
 * tracking URL, no status and no locations. GetAutoParsers calls GetAutoParsersDB, which
 * upper-cases the number, runs a fixed list of CheckNum methods in a set order, drops the nulls
 * and returns one ClaseDeliverDB wrapper per check whose pattern matched. GetAutoParsers then
 * turns each wrapper into a parser by looking up its NombreProvFix through ClaseTrackersList. Each
 * check reads only its argument and builds new objects, so one number can yield many candidates,
 * and the output order is simply the order of the calls. The constructors fill the shared display
 * fields through Initialize, which picks the provider label from the first two letters of
 * App.currentCulture.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Net.Http;
using Packages_Tracker;
using Newtonsoft.Json.Linq;

namespace Classes
{
    /// <summary>
    /// Provider entry for automatic carrier selection. It is flagged with isAuto, has a blank URL
    /// and blank colors, and uses a culture-dependent display name. Its matching methods return
    /// other providers instead of tracking anything itself.
    /// </summary>
    [DataContract]
    public class ClaseDeliverAuto : ClaseDeliverParser {
        /// <summary>
        /// Passes six false flags to the base constructor and then runs Initialize. Initialize runs
        /// after the base constructor, so its values replace whatever the base set for the same
        /// fields.
        /// </summary>
        public ClaseDeliverAuto() : base(false, false, false, false, false, false) {
            Initialize();
        }

        /// <summary>
        /// Hands the label and tracking number to the base constructor, then runs Initialize.
        /// nombreProv therefore ends up as the localized selection label, whatever the base did
        /// with nombre.
        /// </summary>
        public ClaseDeliverAuto(string nombre, string numSeguimiento) : base(nombre, numSeguimiento) { 
            Initialize();
        }

        /// <summary>
        /// Fills the display fields of this entry: an empty URL, the auto icon, empty background
        /// and foreground colors, isAuto set to true, and a label chosen by language.
        /// </summary>
        private void Initialize() {
            urlToNavigate = "";
            nombreProv = "Auto";
            pathImage = "ms-appx:///Assets/Icons/auto-icon.png";
            providerColorBackground = "";
            providerColorForeground = "";

            isAuto = true;

            // Substring(0, 2) keeps only the language part of the culture name, so "de-DE" and
            // "de-AT" both select the German label. The comparison is case-sensitive, so "DE-de"
            // falls to the default. A culture string shorter than two characters makes Substring
            // throw ArgumentOutOfRangeException. Languages not listed, such as "ja-JP", get the
            // English label from the default branch.
            switch (App.currentCulture.Substring(0, 2)) {
                case "cs":
                    nombreProv = "Automatický výběr";
                    break;
                case "de":
                    nombreProv = "Automatische Auswahl";
                    break;
                case "es":
                    nombreProv = "Selección automática";
                    break;
                case "fr":
                    nombreProv = "Sélection automatique";
                    break;
                case "it":
                    nombreProv = "Selezione automatica";
                    break;
                case "nl":
                    nombreProv = "Automatische selectie";
                    break;
                case "pl":
                    nombreProv = "Szukaj kuriera";
                    break;
                case "pt":
                    nombreProv = "Selecção automática";
                    break;
                default:
                    nombreProv = "Automatic selection";
                    break;
            }
        }


        /// <summary>
        /// Resets urlToNavigate to empty instead of building a provider URL from the tracking data.
        /// </summary>
        public override void ChangeDataURL() {
            urlToNavigate = "";
        }


        /// <summary>
        /// Does no tracking work. The awaited one-millisecond delay is the only thing this override
        /// does before its task completes.
        /// </summary>
        public override async Task Update(bool manualUpdate = false) {
            await Task.Delay(1);
        }


        /// <summary>
        /// Turns the pattern matches from GetAutoParsersDB into parser objects. For each wrapper,
        /// in the same order, it asks ClaseTrackersList.GetItem for the entry registered under that
        /// wrapper's NombreProvFix. The result has one entry per wrapper, and it is empty when no
        /// pattern matched.
        /// </summary>
        public override ObservableCollection<ClaseDeliverParser> GetAutoParsers(string trackingNumber, bool listOnlyWeb = true) {
            ObservableCollection<ClaseDeliverDB> listaProveedoresDB = GetAutoParsersDB(trackingNumber, listOnlyWeb);
            ObservableCollection<ClaseDeliverParser> listaProveedores = new ObservableCollection<ClaseDeliverParser>();

            foreach (ClaseDeliverDB item in listaProveedoresDB) {
                // GetItem receives the wrapper's NombreProvFix, and whatever it returns is added
                // as is, so this loop adds exactly one item per wrapper.
                listaProveedores.Add(ClaseTrackersList.GetItem(item.NombreProvFix));
            }
            return listaProveedores;
        }


        /// <summary>
        /// Returns one ClaseDeliverDB for each check below whose pattern accepts the number, in
        /// call order. Nothing is cached or deduplicated. A 12-digit number such as 123456789012
        /// satisfies the plain 12-digit patterns of many checks and produces a wrapper for each of
        /// them. If no pattern matches, the collection is empty. trackingNumber must not be null,
        /// because ToUpper is called on it before any check runs.
        /// </summary>
        public override ObservableCollection<ClaseDeliverDB> GetAutoParsersDB(string trackingNumber, bool listOnlyWeb = true) { 
            ObservableCollection<ClaseDeliverDB> lista = new ObservableCollection<ClaseDeliverDB>();

            // tmp keeps the caller's original casing for the three checks further down that are
            // passed tmp instead of the upper-cased copy.
            string tmp = trackingNumber;
            // ToUpper uses the current culture's casing rules. From here on, every check except
            // those given tmp sees upper-case letters, so patterns written with [A-Z] also accept
            // input typed in lower case. For example, "rr123456789ie" becomes "RR123456789IE" and
            // passes the IE-suffix postal check.
            trackingNumber = trackingNumber.ToUpper();

            // Each call returns either a new wrapper or null, and every result is added, null
            // included. Nulls are stripped only at the end, so this order of calls is the order of
            // the final candidates.
            lista.Add(CheckNum17Post(trackingNumber));
            lista.Add(CheckNum4px(trackingNumber));
            lista.Add(CheckNumABF(trackingNumber));
            lista.Add(CheckNumACS(trackingNumber));
            lista.Add(CheckNumAdicional(trackingNumber));
            lista.Add(CheckNumAgediss(trackingNumber));
            lista.Add(CheckNumAGS(trackingNumber));
            lista.Add(CheckNumAIT(trackingNumber));
            lista.Add(CheckNumAllegro(trackingNumber));
            lista.Add(CheckNumAlliedExpress(trackingNumber));
            lista.Add(CheckNumAliBusiness(trackingNumber));
            // These three checks get the original-case string. "TBA123456789012" matches the first
            // one, but "tba123456789012" does not, even though its upper-cased form would have.
            lista.Add(CheckNumAmazoncom(tmp));
            lista.Add(CheckNumAmazonShippingES(tmp));
            lista.Add(CheckNumAmazonLogistics(tmp));
            lista.Add(CheckNumAmericaLine(trackingNumber));
            lista.Add(CheckNumAnjun(trackingNumber));
            lista.Add(CheckNumAnPost(trackingNumber));
            lista.Add(CheckNumAntEparcel(trackingNumber));
            lista.Add(CheckNumAPC(trackingNumber));
            lista.Add(CheckNumAppleExpress(trackingNumber));
            lista.Add(CheckNumAquiline(trackingNumber));
            lista.Add(CheckNumAramex(trackingNumber));
            lista.Add(CheckNumAramexAustralia(trackingNumber));
            lista.Add(CheckNumArcBest(trackingNumber));
            lista.Add(CheckNumArrowXL(trackingNumber));
            lista.Add(CheckNumAsendia(trackingNumber));
            lista.Add(CheckNumAsendiaUK(trackingNumber));
            lista.Add(CheckNumAsigna(trackingNumber));
            lista.Add(CheckNumASM(trackingNumber));
            lista.Add(CheckNumATSAmazon(trackingNumber));
            lista.Add(CheckNumAustraliaPost(trackingNumber));
            lista.Add(CheckNumAustrianPost(trackingNumber));
            lista.Add(CheckNumAveritt(trackingNumber));
            lista.Add(CheckNumBeishisheng(trackingNumber));
            lista.Add(CheckNumBelpost(trackingNumber));
            lista.Add(CheckNumBgpost(trackingNumber));
            lista.Add(CheckNumBHPosta(trackingNumber));
            lista.Add(CheckNumBluecareExpress(trackingNumber));
            lista.Add(CheckNumBluedart(trackingNumber));
            lista.Add(CheckNumBoltExpress(trackingNumber));
            lista.Add(CheckNumBorderExpress(trackingNumber));
            lista.Add(CheckNumBoxNow(trackingNumber));
            lista.Add(CheckNumBPost(trackingNumber));
            lista.Add(CheckNumBPostInternational(trackingNumber));
            lista.Add(CheckNumBreLine(trackingNumber));
            lista.Add(CheckNumBRT(trackingNumber));
            lista.Add(CheckNumBTGLogistik(trackingNumber));
            lista.Add(CheckNumBurSped(trackingNumber));
            lista.Add(CheckNumBuylogic(trackingNumber));
            lista.Add(CheckNumCainiao(trackingNumber));
            lista.Add(CheckNumCanadaPost(trackingNumber));
            lista.Add(CheckNumCanpar(trackingNumber));
            lista.Add(CheckNumCargoInternational(trackingNumber));
            lista.Add(CheckNumCargoLine(trackingNumber));
            lista.Add(CheckNumCaribou(trackingNumber));
            lista.Add(CheckNumCastores(trackingNumber));
            lista.Add(CheckNumCDLDelivers(trackingNumber));
            lista.Add(CheckNumCeleritas(trackingNumber));
            lista.Add(CheckNumCeskaPost(trackingNumber));
            lista.Add(CheckNumChinaEMS(trackingNumber));
            lista.Add(CheckNumChinaPost(trackingNumber));
            lista.Add(CheckNumChitChatsExpress(trackingNumber));
            lista.Add(CheckNumChronoPostFR(trackingNumber));
            lista.Add(CheckNumChukou1(trackingNumber));
            lista.Add(CheckNumCJLogisticsSG(trackingNumber));
            lista.Add(CheckNumCJPacket(trackingNumber));
            lista.Add(CheckNumCNEExpress(trackingNumber));
            lista.Add(CheckNumColicoli(trackingNumber));
            lista.Add(CheckNumColisPrive(trackingNumber));
            lista.Add(CheckNumColissimo(trackingNumber));
            lista.Add(CheckNumCollectPlus(trackingNumber));
            lista.Add(CheckNumCorreios(trackingNumber));
            lista.Add(CheckNumCorreosChile(trackingNumber));
            lista.Add(CheckNumCorreosES(trackingNumber));
            lista.Add(CheckNumCorreosExpress(trackingNumber));
            lista.Add(CheckNumCorreosMexico(trackingNumber));
            lista.Add(CheckNumCorreoUruguayo(trackingNumber));
            lista.Add(CheckNumCourierCenter(trackingNumber));
            lista.Add(CheckNumCouriersPlease(trackingNumber));
            lista.Add(CheckNumCQL(trackingNumber));
            lista.Add(CheckNumCTT(trackingNumber));
            lista.Add(CheckNumCTTExpress(trackingNumber));
            lista.Add(CheckNumCycloon(trackingNumber));
            lista.Add(CheckNumCyprusPost(trackingNumber));
            lista.Add(CheckNumDachser(trackingNumber));
            lista.Add(CheckNumDAO365(trackingNumber));
            lista.Add(CheckNumDayross(trackingNumber));
            lista.Add(CheckNumDBSchenker(trackingNumber));
            lista.Add(CheckNumDelhivery(trackingNumber));
            lista.Add(CheckNumDelnext(trackingNumber));
            lista.Add(CheckNumDeltec(trackingNumber));
            lista.Add(CheckNumDerKurier(trackingNumber));
            lista.Add(CheckNumDeutschePost(trackingNumber));
            lista.Add(CheckNumDicom(trackingNumber));
            lista.Add(CheckNumDHL(trackingNumber));
            lista.Add(CheckNumDHLActiveTracing(trackingNumber));
            lista.Add(CheckNumDHLAirFreight(trackingNumber));
            lista.Add(CheckNumDHLDeliverIT(trackingNumber));
            lista.Add(CheckNumDHLeCommerce(trackingNumber));
            lista.Add(CheckNumDHLParcelNL(trackingNumber));
            lista.Add(CheckNumDHLParcelPL(trackingNumber));
            lista.Add(CheckNumDHLParcelPT(trackingNumber));
            lista.Add(CheckNumDhtExpress(trackingNumber));
            lista.Add(CheckNumDirectFreightAU(trackingNumber));
            lista.Add(CheckNumDinamex(trackingNumber));
            lista.Add(CheckNumDirectLink(trackingNumber));
            lista.Add(CheckNumDirectLog(trackingNumber));
            lista.Add(CheckNumDPD(trackingNumber));
            lista.Add(CheckNumDPDat(trackingNumber));
            lista.Add(CheckNumDPDfr(trackingNumber));
            lista.Add(CheckNumDPDhk(trackingNumber));
            lista.Add(CheckNumDPDie(trackingNumber));
            lista.Add(CheckNumDPDpl(trackingNumber));
            lista.Add(CheckNumDPDpt(trackingNumber));
            lista.Add(CheckNumDPDru(trackingNumber));
            lista.Add(CheckNumDPDuk(trackingNumber));
            lista.Add(CheckNumDPEX(trackingNumber));
            lista.Add(CheckNumDSV(trackingNumber));
            lista.Add(CheckNumDTDC(trackingNumber));
            lista.Add(CheckNumEasFlex(trackingNumber));
            lista.Add(CheckNumEasyMail(trackingNumber));
            lista.Add(CheckNumEcho(trackingNumber));
            lista.Add(CheckNumEcomExpress(trackingNumber));
            lista.Add(CheckNumEcont(trackingNumber));
            lista.Add(CheckNumEcoScooting(trackingNumber));
            lista.Add(CheckNumEkart(trackingNumber));
            lista.Add(CheckNumELTA(trackingNumber));
            lista.Add(CheckNumEmiratesCargo(trackingNumber));
            lista.Add(CheckNumEmiratesPost(trackingNumber));
            lista.Add(CheckNumEmons(trackingNumber));
            lista.Add(CheckNumEMPS(trackingNumber));
            lista.Add(CheckNumEntrego(trackingNumber));
            lista.Add(CheckNumEnvialia(trackingNumber));
            lista.Add(CheckNumEPostGlobal(trackingNumber));
            lista.Add(CheckNumEquick(trackingNumber));
            lista.Add(CheckNumEShipper(trackingNumber));
            lista.Add(CheckNumEstafeta(trackingNumber));
            lista.Add(CheckNumEstesExpress(trackingNumber));
            lista.Add(CheckNumEthiopianAirlinesCargo(trackingNumber));
            lista.Add(CheckNumEurodis(trackingNumber));
            lista.Add(CheckNumEvri(trackingNumber));
            lista.Add(CheckNumExpeditors(trackingNumber));
            lista.Add(CheckNumExpressOne(trackingNumber));
            lista.Add(CheckNumFanCourier(trackingNumber));
            lista.Add(CheckNumFastwayAustralia(trackingNumber));
            lista.Add(CheckNumFastwayIreland(trackingNumber));
            lista.Add(CheckNumFastwayNewZealand(trackingNumber));
            lista.Add(CheckNumFedex(trackingNumber));
            lista.Add(CheckNumFedexCrossBorder(trackingNumber));
            lista.Add(CheckNumFedexFR(trackingNumber));
            lista.Add(CheckNumFedexPL(trackingNumber));
            lista.Add(CheckNumFedexUK(trackingNumber));
            lista.Add(CheckNumFercam(trackingNumber));
            lista.Add(CheckNumFirstFlight(trackingNumber));
            lista.Add(CheckNumFleetOptics(trackingNumber));
            lista.Add(CheckNumFlyt(trackingNumber));
            lista.Add(CheckNumForwardAir(trackingNumber));
            lista.Add(CheckNumGati(trackingNumber));
            lista.Add(CheckNumGeis(trackingNumber));
            lista.Add(CheckNumGEL(trackingNumber));
            lista.Add(CheckNumGeodis(trackingNumber));
            lista.Add(CheckNumGFE(trackingNumber));
            lista.Add(CheckNumGFSExpress(trackingNumber));
            lista.Add(CheckNumGlobalPost(trackingNumber));
            lista.Add(CheckNumGlobegistics(trackingNumber));
            lista.Add(CheckNumGLS(trackingNumber));
            lista.Add(CheckNumGLSNederland(trackingNumber));
            lista.Add(CheckNumGLSSpain(trackingNumber));
            lista.Add(CheckNumGo(trackingNumber));
            lista.Add(CheckNumGoBolt(trackingNumber));
            lista.Add(CheckNumGollog(trackingNumber));
            lista.Add(CheckNumGoGoXpress(trackingNumber));
            lista.Add(CheckNumHapagLloyd(trackingNumber));
            lista.Add(CheckNumHayPost(trackingNumber));
            lista.Add(CheckNumHermes(trackingNumber));
            lista.Add(CheckNumHermes2Mann(trackingNumber));
            lista.Add(CheckNumHolland(trackingNumber));
            lista.Add(CheckNumHongKongPost(trackingNumber));
            lista.Add(CheckNumHrvatskaPosta(trackingNumber));
            lista.Add(CheckNumHuaHanLogistics(trackingNumber));
            lista.Add(CheckNumHunterExpress(trackingNumber));
            lista.Add(CheckNumICCWorldwide(trackingNumber));
            lista.Add(CheckNumIDSLogistik(trackingNumber));
            lista.Add(CheckNumIQuickFish(trackingNumber));
            lista.Add(CheckNumIllox(trackingNumber));
            lista.Add(CheckNumIML(trackingNumber));
            lista.Add(CheckNumIMXPostal(trackingNumber));
            lista.Add(CheckNumInPost(trackingNumber));
            lista.Add(CheckNumIntelcom(trackingNumber));
            lista.Add(CheckNumInterparcel(trackingNumber));
            lista.Add(CheckNumIsraelPost(trackingNumber));
            lista.Add(CheckNumJapanPost(trackingNumber));
            lista.Add(CheckNumJerseyPost(trackingNumber));
            lista.Add(CheckNumJohnnyAirCargo(trackingNumber));
            lista.Add(CheckNumJNE(trackingNumber));
            lista.Add(CheckNumJTExpress(trackingNumber));
            lista.Add(CheckNumKoreaPost(trackingNumber));
            lista.Add(CheckNumKuhneNagel(trackingNumber));
            lista.Add(CheckNumKWTExpress(trackingNumber));
            lista.Add(CheckNumLandmark(trackingNumber));
            lista.Add(CheckNumLaosPost(trackingNumber));
            lista.Add(CheckNumLaPoste(trackingNumber));
            lista.Add(CheckNumLaserShip(trackingNumber));
            lista.Add(CheckNumLatvijasPastas(trackingNumber));
            lista.Add(CheckNumLazada(trackingNumber));
            lista.Add(CheckNumLBCExpress(trackingNumber));
            lista.Add(CheckNumLDTGYL(trackingNumber));
            lista.Add(CheckNumLeopards(trackingNumber));
            lista.Add(CheckNumLTianExpress(trackingNumber));
            lista.Add(CheckNumLietuvosPastas(trackingNumber));
            lista.Add(CheckNumLoggi(trackingNumber));
            lista.Add(CheckNumLontexCargo(trackingNumber));
            lista.Add(CheckNumLoomisExpress(trackingNumber));
            lista.Add(CheckNumLSO(trackingNumber));
            lista.Add(CheckNumLufthansa(trackingNumber));
            lista.Add(CheckNumLuxembourgPost(trackingNumber));
            lista.Add(CheckNumLynden(trackingNumber));
            lista.Add(CheckNumMagyarPosta(trackingNumber));
            lista.Add(CheckNumMailAmericas(trackingNumber));
            lista.Add(CheckNumMainFreight(trackingNumber));
            lista.Add(CheckNumMasKargo(trackingNumber));
            lista.Add(CheckNumMatkahuolto(trackingNumber));
            lista.Add(CheckNumMeest(trackingNumber));
            lista.Add(CheckNumMeestExpressUkr(trackingNumber));
            lista.Add(CheckNumMiusonExpress(trackingNumber));
            lista.Add(CheckNumMondialRelay(trackingNumber));
            lista.Add(CheckNumMoroccoPost(trackingNumber));
            lista.Add(CheckNumMRW(trackingNumber));
            lista.Add(CheckNumMSC(trackingNumber));
            lista.Add(CheckNumMySEKO(trackingNumber));
            lista.Add(CheckNumNacex(trackingNumber));
            lista.Add(CheckNumNaqelExpress(trackingNumber));
            lista.Add(CheckNumNationex(trackingNumber));
            lista.Add(CheckNumNexive(trackingNumber));
            lista.Add(CheckNumNewZealandPost(trackingNumber));
            lista.Add(CheckNumNinjaVanPH(trackingNumber));
            lista.Add(CheckNumNinjaVanSG(trackingNumber));
            lista.Add(CheckNumNorks(trackingNumber));
            lista.Add(CheckNumNovaPoshta(trackingNumber));
            lista.Add(CheckNumOCSWorldwide(trackingNumber));
            lista.Add(CheckNumOldDominion(trackingNumber));
            lista.Add(CheckNumOmanPost(trackingNumber));
            lista.Add(CheckNumOmniParcel(trackingNumber));
            lista.Add(CheckNumOnTrac(trackingNumber));
            lista.Add(CheckNumOptima(trackingNumber));
            lista.Add(CheckNumOrangeConnex(trackingNumber));
            lista.Add(CheckNumOSMWorldwide(trackingNumber));
            lista.Add(CheckNumPaack(trackingNumber));
            lista.Add(CheckNumPacklink(trackingNumber));
            lista.Add(CheckNumPackliPunkt(trackingNumber));
            lista.Add(CheckNumPaczkawRuchu(trackingNumber));
            lista.Add(CheckNumPakistanPost(trackingNumber));
            lista.Add(CheckNumPakTrac(trackingNumber));
            lista.Add(CheckNumPallexItalia(trackingNumber));
            lista.Add(CheckNumPaquetexpress(trackingNumber));
            lista.Add(CheckNumParcel2Go(trackingNumber));
            lista.Add(CheckNumParcelForce(trackingNumber));
            lista.Add(CheckNumParcelHero(trackingNumber));
            lista.Add(CheckNumPassMyParcel(trackingNumber));
            lista.Add(CheckNumPassport(trackingNumber));
            lista.Add(CheckNumPCFCorp(trackingNumber));
            lista.Add(CheckNumPFLogistics(trackingNumber));
            lista.Add(CheckNumPhilPost(trackingNumber));
            lista.Add(CheckNumPiggyShip(trackingNumber));
            lista.Add(CheckNumPilot(trackingNumber));
            lista.Add(CheckNumPitneyBowes(trackingNumber));
            lista.Add(CheckNumPlanzerPaket(trackingNumber));
            lista.Add(CheckNumPocztaPolska(trackingNumber));
            lista.Add(CheckNumPosMalaysia(trackingNumber));
            lista.Add(CheckNumPostaMoldovei(trackingNumber));
            lista.Add(CheckNumPostaPlus(trackingNumber));
            lista.Add(CheckNumPostaSlovenije(trackingNumber));
            lista.Add(CheckNumPostaSlovenska(trackingNumber));
            lista.Add(CheckNumPosteItaliane(trackingNumber));
            lista.Add(CheckNumPostenNorge(trackingNumber));
            lista.Add(CheckNumPostesrpske(trackingNumber));
            lista.Add(CheckNumPosti(trackingNumber));
            lista.Add(CheckNumPostIndia(trackingNumber));
            lista.Add(CheckNumPostIran(trackingNumber));
            lista.Add(CheckNumPostNL(trackingNumber));
            lista.Add(CheckNumPostNord(trackingNumber));
            lista.Add(CheckNumPostSerbia(trackingNumber));
            lista.Add(CheckNumPosturinn(trackingNumber));
            lista.Add(CheckNumPostPlus(trackingNumber));
            lista.Add(CheckNumPrimeTime(trackingNumber));
            lista.Add(CheckNumPTS(trackingNumber));
            lista.Add(CheckNumPTT(trackingNumber));
            lista.Add(CheckNumPurolator(trackingNumber));
            lista.Add(CheckNumPuroPost(trackingNumber));
            lista.Add(CheckNumQatarAirways(trackingNumber));
            lista.Add(CheckNumQuantium(trackingNumber));
            lista.Add(CheckNumRaben(trackingNumber));
            lista.Add(CheckNumRapidPoste(trackingNumber));
            lista.Add(CheckNumRedur(trackingNumber));
            lista.Add(CheckNumRelaisColis(trackingNumber));
            lista.Add(CheckNumRincos(trackingNumber));
            lista.Add(CheckNumRLCarriers(trackingNumber));
            lista.Add(CheckNumRoadrunnerFreight(trackingNumber));
            lista.Add(CheckNumRoyalMail(trackingNumber));
            lista.Add(CheckNumRoyalShipments(trackingNumber));
            lista.Add(CheckNumRussianPost(trackingNumber));
            lista.Add(CheckNumSaia(trackingNumber));
            lista.Add(CheckNumSagawa(trackingNumber));
            lista.Add(CheckNumSaudiaCargo(trackingNumber));
            lista.Add(CheckNumSaudiPost(trackingNumber));
            lista.Add(CheckNumSefl(trackingNumber));
            lista.Add(CheckNumSending(trackingNumber));
            lista.Add(CheckNumSendle(trackingNumber));
            lista.Add(CheckNumSendX(trackingNumber));
            lista.Add(CheckNumSeur(trackingNumber));
            lista.Add(CheckNumSFC(trackingNumber));
            lista.Add(CheckNumSFExpress(trackingNumber));
            lista.Add(CheckNumSFExpressInternational(trackingNumber));
            lista.Add(CheckNumShadowFax(trackingNumber));
            lista.Add(CheckNumShopeeXpress(trackingNumber));
            lista.Add(CheckNumShreeMaruti(trackingNumber));
            lista.Add(CheckNumShreeTirupati(trackingNumber));
            lista.Add(CheckNumSIACargo(trackingNumber));
            lista.Add(CheckNumSingaporePost(trackingNumber));
            lista.Add(CheckNumSkyKing(trackingNumber));
            lista.Add(CheckNumSkynet(trackingNumber));
            lista.Add(CheckNumSMSA(trackingNumber));
            lista.Add(CheckNumSpeedAF(trackingNumber));
            lista.Add(CheckNumSpeeDee(trackingNumber));
            lista.Add(CheckNumSpeedex(trackingNumber));
            lista.Add(CheckNumSpeedPost(trackingNumber));
            lista.Add(CheckNumSpeedX(trackingNumber));
            lista.Add(CheckNumSpeedybg(trackingNumber));
            lista.Add(CheckNumSPExpress(trackingNumber));
            lista.Add(CheckNumSpring(trackingNumber));
            lista.Add(CheckNumStallionExpress(trackingNumber));
            lista.Add(CheckNumStarTrack(trackingNumber));
            lista.Add(CheckNumStarTrackExpress(trackingNumber));
            lista.Add(CheckNumStone3PL(trackingNumber));
            lista.Add(CheckNumSuzhan(trackingNumber));
            lista.Add(CheckNumSwissPost(trackingNumber));
            lista.Add(CheckNumSwissPostCargo(trackingNumber));
            lista.Add(CheckNumSytrack(trackingNumber));
            lista.Add(CheckNumSzQingbei(trackingNumber));
            lista.Add(CheckNumTaiwanPost(trackingNumber));
            lista.Add(CheckNumTaxydromiki(trackingNumber));
            lista.Add(CheckNumTCS(trackingNumber));
            lista.Add(CheckNumTDN(trackingNumber));
            lista.Add(CheckNumTeamGlobalExpress(trackingNumber));
            lista.Add(CheckNumTechMox(trackingNumber));
            lista.Add(CheckNumTFMXpress(trackingNumber));
            lista.Add(CheckNumThailandPost(trackingNumber));
            lista.Add(CheckNumTIG(trackingNumber));
            lista.Add(CheckNumTipsa(trackingNumber));
            lista.Add(CheckNumTNT(trackingNumber));
            lista.Add(CheckNumTNTau(trackingNumber));
            lista.Add(CheckNumTNTfr(trackingNumber));
            lista.Add(CheckNumTollIPEC(trackingNumber));
            lista.Add(CheckNumTongaPost(trackingNumber));
            lista.Add(CheckNumTopyou(trackingNumber));
            lista.Add(CheckNumTourline(trackingNumber));
            lista.Add(CheckNumTPC(trackingNumber));
            lista.Add(CheckNumTrackon(trackingNumber));
            lista.Add(CheckNumTrakPak(trackingNumber));
            lista.Add(CheckNumTransMission(trackingNumber));
            lista.Add(CheckNumTransOFlex(trackingNumber));
            lista.Add(CheckNumTurkishAirlines(trackingNumber));
            lista.Add(CheckNumTWSExpress(trackingNumber));
            lista.Add(CheckNumUBI(trackingNumber));
            lista.Add(CheckNumUdaanExpress(trackingNumber));
            lista.Add(CheckNumUKMail(trackingNumber));
            lista.Add(CheckNumUkrPoshta(trackingNumber));
            lista.Add(CheckNumUniversalPostalUnion(trackingNumber));
            lista.Add(CheckNumUniUni(trackingNumber));
            lista.Add(CheckNumUPS(trackingNumber));
            lista.Add(CheckNumUPSAccessPoint(trackingNumber));
            lista.Add(CheckNumUPSiParcel(trackingNumber));
            lista.Add(CheckNumUrvaam(trackingNumber));
            lista.Add(CheckNumUSPS(trackingNumber));
            lista.Add(CheckNumVietnamPost(trackingNumber));
            lista.Add(CheckNumWanbExpress(trackingNumber));
            lista.Add(CheckNumWeLogistics(trackingNumber));
            lista.Add(CheckNumWinit(trackingNumber));
            lista.Add(CheckNumWishPost(trackingNumber));
            lista.Add(CheckNumWnDirect(trackingNumber));
            lista.Add(CheckNumWowExpress(trackingNumber));
            lista.Add(CheckNumXDELogistics(trackingNumber));
            lista.Add(CheckNumXDP(trackingNumber));
            lista.Add(CheckNumXPO(trackingNumber));
            lista.Add(CheckNumXpressBees(trackingNumber));
            lista.Add(CheckNumYamato(trackingNumber));
            lista.Add(CheckNumYanwen(trackingNumber));
            lista.Add(CheckNumYDH(trackingNumber));
            lista.Add(CheckNumYodel(trackingNumber));
            lista.Add(CheckNumYRC(trackingNumber));
            lista.Add(CheckNumYTO(trackingNumber));
            lista.Add(CheckNumYundaExpress(trackingNumber));
            lista.Add(CheckNumYunExpress(trackingNumber));
            lista.Add(CheckNumZeleris(trackingNumber));
            lista.Add(CheckNumZhiteng(trackingNumber));

            // Where removes the nulls from non-matching checks and keeps the matches in order. The
            // ObservableCollection is rebuilt from that list, so callers get a fresh collection
            // without null entries, possibly an empty one.
            ObservableCollection<ClaseDeliverDB> listaPost = new ObservableCollection<ClaseDeliverDB>(lista.Where(item => item != null).ToList());

            return listaPost;
        }

        #region "Métodos internos"
        /// <summary>
        /// Accepts exactly eleven digits and nothing else, for example 12345678901. Ten or twelve
        /// digits, letters, spaces or hyphens all fail. Because ^ and $ anchor the whole string,
        /// the same input also passes the other plain 11-digit checks in this pass, and each of
        /// them adds its own candidate.
        /// </summary>
        private ClaseDeliverDB CheckNum17Post(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{11}$");

            // A failed match gives null, which the caller filters out. The anchors test the whole
            // string, but .NET's $ also matches just before a final newline, so input ending in a
            // single newline still passes.
            if (!regex.Match(trackingNumber).Success)
                return null;

            // A match wraps a newly created parser in a new ClaseDeliverDB, so every call builds
            // fresh objects and no instance is shared between calls.
            return new ClaseDeliverDB(new ClaseDeliver17Post());
        }

        private ClaseDeliverDB CheckNum4px(string trackingNumber) {
            return null;
        }

        private ClaseDeliverDB CheckNumABF(string trackingNumber) {
            return null;
        }

        /// <summary>
        /// Exactly ten digits, for example 1234567890. Several other checks in the same pass use
        /// this plain 10-digit form, so a 10-digit number yields several candidates.
        /// </summary>
        private ClaseDeliverDB CheckNumACS(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverACS());
        }


        /// <summary>
        /// Four letters followed by fourteen digits, 18 characters in total, for example
        /// ABCD12345678901234. Only upper-case letters are listed, which still covers typed
        /// lower-case input because the caller has already upper-cased it.
        /// </summary>
        private ClaseDeliverDB CheckNumAdicional(string trackingNumber) {
            Regex regex = new Regex(@"^[A-Z]{4}[0-9]{14}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverAdicional());
        }


        /// <summary>
        /// Exactly nine digits, for example 123456789. Many other checks in this pass also accept a
        /// bare 9-digit number.
        /// </summary>
        private ClaseDeliverDB CheckNumAgediss(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverAgediss());
        }


        /// <summary>
        /// Three letters followed by seven digits, ten characters, for example ABC1234567. A later
        /// check uses an identical pattern, and another accepts three letters with six to thirteen
        /// digits, so such a number gives at least three candidates.
        /// </summary>
        private ClaseDeliverDB CheckNumAGS(string trackingNumber) {
            Regex regex = new Regex(@"^[A-Z]{3}[0-9]{7}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverAGS());
        }


        /// <summary>
        /// Exactly eight digits, for example 12345678. Nine digits or a leading letter make it
        /// fail.
        /// </summary>
        private ClaseDeliverDB CheckNumAIT(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverAIT());
        }

        /// <summary>
        /// Accepts two shapes. The first is ALE followed by twelve letters or digits, 15
        /// characters, for example ALE123ABC456DEF. The second is A00 followed by seven letters or
        /// digits, 10 characters, for example A001234567. The second example is also one letter
        /// followed by nine digits, so it satisfies other letter-led checks later in the pass too.
        /// </summary>
        private ClaseDeliverDB CheckNumAllegro(string trackingNumber) {
            Regex regex = new Regex(@"^ALE([A-Z]|[0-9]){12}$|^A00([A-Z]|[0-9]){7}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverAllegro());
        }

        /// <summary>
        /// The fixed prefix AOE, then seven digits and one trailing letter, eleven characters, for
        /// example AOE1234567X.
        /// </summary>
        private ClaseDeliverDB CheckNumAlliedExpress(string trackingNumber) {
            Regex regex = new Regex(@"^AOE[0-9]{7}[A-Z]$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverAlliedExpress());
        }


        /// <summary>
        /// EX, three letters, ten digits and the fixed suffix YQ, 17 characters, for example
        /// EXABC1234567890YQ. Other checks end in the same ten digits and YQ, but their different
        /// prefixes keep them from matching this form.
        /// </summary>
        private ClaseDeliverDB CheckNumAliBusiness(string trackingNumber) {
            Regex regex = new Regex(@"^EX[A-Z]{3}[0-9]{10}YQ$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverAliBusiness());
        }


        /// <summary>
        /// TBA followed by twelve digits. This check receives the caller's original text, so only
        /// the upper-case prefix passes: TBA123456789012 matches and tba123456789012 does not.
        /// </summary>
        private ClaseDeliverDB CheckNumAmazoncom(string trackingNumber) {
            Regex regex = new Regex(@"^TBA[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverAmazoncom());
        }


        /// <summary>
        /// ES followed by ten digits, for example ES1234567890, also tested against the original
        /// casing, so es1234567890 fails here. The upper-cased copy of the same text still fits the
        /// two-letters-plus-ten-digits checks that run on it.
        /// </summary>
        private ClaseDeliverDB CheckNumAmazonShippingES(string trackingNumber) {
            Regex regex = new Regex(@"^ES[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverAmazonShippingES());
        }

        private ClaseDeliverDB CheckNumAmazonLogistics(string trackingNumber) {
            return null;
        }

        private ClaseDeliverDB CheckNumAmericaLine(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// S10 layout with the IE suffix: a first letter from R, A, E, B, V, C, L or P, any second
        /// letter, nine digits, then IE, for example RR123456789IE. XX123456789IE fails because X
        /// is not an allowed first letter.
        /// </summary>
        private ClaseDeliverDB CheckNumAnPost(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}IE$|^A[A-Z][0-9]{9}IE$|^E[A-Z][0-9]{9}IE$|^B[A-Z][0-9]{9}IE$|^V[A-Z][0-9]{9}IE$|^C[A-Z][0-9]{9}IE$|^L[A-Z][0-9]{9}IE$|^P[A-Z][0-9]{9}IE$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverAnPost());
        }

        /// <summary>
        /// ANJ, two letters, ten digits and two more letters, 17 characters, for example
        /// ANJAB1234567890CN.
        /// </summary>
        private ClaseDeliverDB CheckNumAnjun(string trackingNumber) {
            Regex regex = new Regex(@"^ANJ[A-Z][A-Z][0-9]{10}[A-Z]{2}$", RegexOptions.IgnoreCase | RegexOptions.Multiline);

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverAnjun());
        }


        /// <summary>
        /// AS, nine digits and CN, for example AS123456789CN. This code also satisfies the broader
        /// A-led CN-suffix branches of two later checks, so it yields at least three candidates.
        /// </summary>
        private ClaseDeliverDB CheckNumAntEparcel(string trackingNumber) {
            Regex regex = new Regex(@"^AS[0-9]{9}CN$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverAntEparcel());
        }

        /// <summary>
        /// Exactly thirteen digits, for example 1234567890123. Many checks in this pass share the
        /// plain 13-digit shape.
        /// </summary>
        private ClaseDeliverDB CheckNumAPC(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{13}$|^[0-9]{13}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverAPC());
        }


        /// <summary>
        /// Either thirteen bare digits or APPL followed by thirteen digits, for example
        /// APPL1234567890123, which is 17 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumAppleExpress(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{13}$|^APPL[0-9]{13}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverAppleExpress());
        }


        /// <summary>
        /// AQUA, one letter, ten digits and two letters, 17 characters, for example
        /// AQUAB1234567890CN.
        /// </summary>
        private ClaseDeliverDB CheckNumAquiline(string trackingNumber) {
            Regex regex = new Regex(@"^AQUA[A-Z][0-9]{10}[A-Z]{2}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverAquiline());
        }


        /// <summary>
        /// Ten digits with an optional leading 3, so lengths 10 and 11 both pass. 1234567890 and
        /// 31234567890 match. 41234567890 fails, because only a 3 may be the extra leading digit.
        /// </summary>
        private ClaseDeliverDB CheckNumAramex(string trackingNumber) {
            Regex regex = new Regex(@"^3?[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverAramex());
        }


        /// <summary>
        /// Two letters and ten digits, for example AB1234567890. Two other checks with the same
        /// shape exclude a GB prefix, but this one does not, so GB1234567890 matches here.
        /// </summary>
        private ClaseDeliverDB CheckNumAramexAustralia(string trackingNumber) {
            Regex regex = new Regex(@"^[A-Z]{2}[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverAramexAustralia());
        }

        /// <summary>
        /// Three letters plus eight digits, for example ABC12345678, or nine bare digits, for
        /// example 123456789.
        /// </summary>
        private ClaseDeliverDB CheckNumArcBest(string trackingNumber) {
            Regex regex = new Regex(@"^[A-Z]{3}[0-9]{8}$|^[0-9]{9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverArcBest());
        }


        private ClaseDeliverDB CheckNumArrowXL(string trackingNumber) {
            return null;
        }

        private ClaseDeliverDB CheckNumAsendia(string trackingNumber) {
            return null;
        }


        private ClaseDeliverDB CheckNumAsendiaUK(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// Exactly eleven digits, for example 12345678901, the same plain form that several other
        /// checks accept.
        /// </summary>
        private ClaseDeliverDB CheckNumAsigna(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverAsigna());
        }


        /// <summary>
        /// Exactly eighteen digits. Such a number also fits other 18-digit alternatives in this
        /// pass and the 11-to-20-digit range of a later check, unless it starts with 77 or 78.
        /// </summary>
        private ClaseDeliverDB CheckNumASM(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{18}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverASM());
        }


        private ClaseDeliverDB CheckNumATSAmazon(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// AU-suffix S10 codes whose first letter is R, A, V or C, for example RR123456789AU, plus
        /// LX with nine digits and CN, for example LX123456789CN. The LX form recurs in several
        /// other checks, so such a code yields several candidates.
        /// </summary>
        private ClaseDeliverDB CheckNumAustraliaPost(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}AU$|^A[A-Z][0-9]{9}AU$|^V[A-Z][0-9]{9}AU$|^C[A-Z][0-9]{9}AU$|^LX[0-9]{9}CN$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverAustraliaPost());
        }


        /// <summary>
        /// For example, RR123456789AT passes the S10 branch and 1012345678901234567890 passes the
        /// digit branch. First letters E and L are not listed, so EE123456789AT returns null here.
        /// </summary>
        private ClaseDeliverDB CheckNumAustrianPost(string trackingNumber) {
            // The S10 alternatives here require Austria's AT suffix. The 22-digit form must start
            // with "10".
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}AT$|^A[A-Z][0-9]{9}AT$|^V[A-Z][0-9]{9}AT$|^C[A-Z][0-9]{9}AT$|^10[0-9]{20}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverAustrianPost());
        }


        /// <summary>
        /// Exactly ten digits, for example 1234567890. This is one of several identical 10-digit
        /// tests in this pass.
        /// </summary>
        private ClaseDeliverDB CheckNumAveritt(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverAveritt());
        }


        private ClaseDeliverDB CheckNumBeishisheng(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// S10 with the BY suffix and a first letter from R, A, E, B, V, C, L or P, for example
        /// EE123456789BY.
        /// </summary>
        private ClaseDeliverDB CheckNumBelpost(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}BY$|^A[A-Z][0-9]{9}BY$|^E[A-Z][0-9]{9}BY$|^B[A-Z][0-9]{9}BY$|^V[A-Z][0-9]{9}BY$|^C[A-Z][0-9]{9}BY$|^L[A-Z][0-9]{9}BY$|^P[A-Z][0-9]{9}BY$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverBelpost());
        }


        /// <summary>
        /// S10 with the BG suffix, with first letters R, A, E, V, C or L only. BB123456789BG and
        /// PP123456789BG return null.
        /// </summary>
        private ClaseDeliverDB CheckNumBgpost(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}BG$|^A[A-Z][0-9]{9}BG$|^E[A-Z][0-9]{9}BG$|^V[A-Z][0-9]{9}BG$|^C[A-Z][0-9]{9}BG$|^L[A-Z][0-9]{9}BG$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverBgpost());
        }


        private ClaseDeliverDB CheckNumBHPosta(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// BCE, two letters, ten digits and two letters, 17 characters, for example
        /// BCEAB1234567890CN.
        /// </summary>
        private ClaseDeliverDB CheckNumBluecareExpress(string trackingNumber) {
            Regex regex = new Regex(@"^BCE[A-Z][A-Z][0-9]{10}[A-Z][A-Z]$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverBluecareExpress());
        }


        /// <summary>
        /// Exactly eleven digits, for example 12345678901.
        /// </summary>
        private ClaseDeliverDB CheckNumBluedart(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverBluedart());
        }


        /// <summary>
        /// Exactly six digits, for example 123456. A later check uses the same pattern, and a
        /// six-character letters-or-digits check also accepts it.
        /// </summary>
        private ClaseDeliverDB CheckNumBoltExpress(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{6}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverBoltExpress());
        }


        /// <summary>
        /// One digit, three letters and seven digits, eleven characters, for example 1ABC1234567.
        /// </summary>
        private ClaseDeliverDB CheckNumBorderExpress(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9][A-Z]{3}[0-9]{7}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverBorderExpress());
        }


        private ClaseDeliverDB CheckNumBorlange(string trackingNumber) {
            Regex regex = new Regex(@"^D([0-9]|[A-Z]){11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverBorlange());
        }


        /// <summary>
        /// Exactly ten digits, for example 1234567890.
        /// </summary>
        private ClaseDeliverDB CheckNumBoxNow(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverBoxNow());
        }


        /// <summary>
        /// Accepts BE-suffix S10 codes starting R, A, V, E or L, bare 18- or 24-digit numbers, and
        /// LVS plus sixteen digits with an optional letter-digit pair. LVS1234567890123456 (19
        /// characters) and LVS1234567890123456A1 (21 characters) both pass, but a lone trailing
        /// letter without its digit fails. C-led BE codes are not included here; the next check
        /// tests them.
        /// </summary>
        private ClaseDeliverDB CheckNumBPost(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}BE$|^A[A-Z][0-9]{9}BE$|^V[A-Z][0-9]{9}BE$|^[0-9]{18}$|^[0-9]{24}$|^E[A-Z][0-9]{9}BE$|^L[A-Z][0-9]{9}BE$|^LVS[0-9]{16}([A-Z][0-9])?$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverBPost());
        }


        /// <summary>
        /// Only S10 codes that begin with C and end in BE, for example CA123456789BE, a form the
        /// previous check leaves out.
        /// </summary>
        private ClaseDeliverDB CheckNumBPostInternational(string trackingNumber) {
            Regex regex = new Regex(@"^C[A-Z][0-9]{9}BE$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverBPostInternational());
        }


        /// <summary>
        /// Exactly eleven digits.
        /// </summary>
        private ClaseDeliverDB CheckNumBreLine(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverBreLine());
        }


        /// <summary>
        /// Sixteen digits, or twelve digits that do not start with 77 or 78. The lookahead looks at
        /// the first two characters before the 12-digit count, so 123456789012 and 761234567890
        /// pass, while 771234567890 and 781234567890 fail.
        /// </summary>
        private ClaseDeliverDB CheckNumBRT(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{16}$|^(?!7[7-8])[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverBRT());
        }


        private ClaseDeliverDB CheckNumBTGLogistik(string trackingNumber) {
            return null;
        }


        private ClaseDeliverDB CheckNumBurSped(string trackingNumber) {
            return null;
        }

        /// <summary>
        /// BLG, two letters, ten digits and YQ, 17 characters, for example BLGAB1234567890YQ.
        /// </summary>
        private ClaseDeliverDB CheckNumBuylogic(string trackingNumber) {
            Regex regex = new Regex(@"^BLG[A-Z]{2}[0-9]{10}YQ$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverBuylogic());
        }


        /// <summary>
        /// Five alternatives: LP plus fourteen digits; two letters, sixteen digits and two letters
        /// (20 characters); CNCAI plus sixteen digits; CN, two letters and eleven digits (15
        /// characters); or twenty-four bare digits. The 20-character and 15-character branches have
        /// exactly the shapes of two later checks, and the 24-digit branch is shared with several
        /// more.
        /// </summary>
        private ClaseDeliverDB CheckNumCainiao(string trackingNumber) {
            Regex regex = new Regex(@"^LP[0-9]{14}$|^[A-Z]{2}[0-9]{16}[A-Z]{2}$|^CNCAI[0-9]{16}$|^CN[A-Z]{2}[0-9]{11}$|^[0-9]{24}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverCainiao());
        }


        /// <summary>
        /// CA-suffix S10 codes with first letter R, A, E, V, C or L, or sixteen bare digits, for
        /// example 1234567890123456. The 16-digit branch overlaps the plain 16-digit tests of
        /// several other checks.
        /// </summary>
        private ClaseDeliverDB CheckNumCanadaPost(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}CA$|^A[A-Z][0-9]{9}CA$|^E[A-Z][0-9]{9}CA$|^V[A-Z][0-9]{9}CA$|^C[A-Z][0-9]{9}CA$|^L[A-Z][0-9]{9}CA$|^[0-9]{16}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverCanadaPost());
        }


        /// <summary>
        /// D followed by 18 to 21 digits, so the total length is 19 to 22. D123456789012345678 (19
        /// characters) passes; D followed by 17 or 22 digits fails.
        /// </summary>
        private ClaseDeliverDB CheckNumCanpar(string trackingNumber) {
            Regex regex = new Regex(@"^D[0-9]{18,21}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverCanpar());
        }


        /// <summary>
        /// Exactly seven digits, for example 1234567.
        /// </summary>
        private ClaseDeliverDB CheckNumCargoInternational(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{7}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverCargoInternational());
        }


        /// <summary>
        /// Four digits, a hyphen and eight digits, for example 1234-12345678. Nothing strips
        /// separators before the checks run, so the same number without the hyphen fails here.
        /// </summary>
        private ClaseDeliverDB CheckNumCargoLine(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{4}-[0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverCargoLine());
        }


        /// <summary>
        /// CARG, one letter, ten digits and two letters, 17 characters, for example
        /// CARGA1234567890CN.
        /// </summary>
        private ClaseDeliverDB CheckNumCaribou(string trackingNumber) {
            Regex regex = new Regex(@"^CARG[A-Z][0-9]{10}[A-Z]{2}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverCaribou());
        }


        /// <summary>
        /// Three letters, a hyphen and five digits, for example ABC-12345. Lower-case letters typed
        /// by the user pass only because the input has already been upper-cased.
        /// </summary>
        private ClaseDeliverDB CheckNumCastores(string trackingNumber) {
            Regex regex = new Regex(@"^[A-Z]{3}-[0-9]{5}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverCastores());
        }


        /// <summary>
        /// Four digits, EC and seven digits, for example 1234EC1234567, or five digits, any single
        /// character and six digits, for example 12345.123456 or 12345-123456.
        /// </summary>
        private ClaseDeliverDB CheckNumCDLDelivers(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{4}EC[0-9]{7}$|^[0-9]{5}.[0-9]{6}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverCDLDelivers());
        }


        /// <summary>
        /// Exactly seven digits.
        /// </summary>
        private ClaseDeliverDB CheckNumCeleritas(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{7}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverCeleritas());
        }


        /// <summary>
        /// S10 with the CZ suffix and a first letter from R, A, E, B, V, C, L or P, for example
        /// RR123456789CZ.
        /// </summary>
        private ClaseDeliverDB CheckNumCeskaPost(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}CZ$|^A[A-Z][0-9]{9}CZ$|^E[A-Z][0-9]{9}CZ$|^B[A-Z][0-9]{9}CZ$|^V[A-Z][0-9]{9}CZ$|^C[A-Z][0-9]{9}CZ$|^L[A-Z][0-9]{9}CZ$|^P[A-Z][0-9]{9}CZ$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverCeskaPost());
        }


        /// <summary>
        /// CN-suffix S10 codes starting E, L or A, plus E-led codes ending in CS, for example
        /// EA123456789CN or EA123456789CS. The next check also has L and A branches, so
        /// LX123456789CN or AS123456789CN produce candidates from both.
        /// </summary>
        private ClaseDeliverDB CheckNumChinaEMS(string trackingNumber) {
            Regex regex = new Regex(@"^E[A-Z][0-9]{9}CN$|^L[A-Z][0-9]{9}CN$|^A[A-Z][0-9]{9}CN$|^E[A-Z][0-9]{9}CS$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverChinaEMS());
        }


        /// <summary>
        /// CN-suffix S10 codes whose first letter is L, A or R, for example RA123456789CN. E-led
        /// codes go only to the previous check.
        /// </summary>
        private ClaseDeliverDB CheckNumChinaPost(string trackingNumber) {
            Regex regex = new Regex(@"^L[A-Z][0-9]{9}CN$|^A[A-Z][0-9]{9}CN$|^R[A-Z][0-9]{9}CN$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverChinaPost());
        }


        /// <summary>
        /// Ten characters, a letter first and then letters or digits, but not all ten letters. The
        /// lookahead (?![A-Z]{10}) rejects ABCDEFGHIJ, while A123456789 and AB12CD34EF pass.
        /// Because the test is this loose, ten-character letter-led forms of other checks, such as
        /// A001234567, match here too.
        /// </summary>
        private ClaseDeliverDB CheckNumChitChatsExpress(string trackingNumber) {
            Regex regex = new Regex(@"^(?![A-Z]{10})[A-Z]([A-Z]|[0-9]){9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverChitChatsExpress());
        }


        /// <summary>
        /// FR-suffix S10 codes starting E, F, H, K, L, M or B; 6M or 6W followed by eleven digits
        /// (13 characters); or fourteen digits ending in K, for example 12345678901234K.
        /// 6M12345678901 also fits the digit-letter-eleven-digits branches of two other checks.
        /// </summary>
        private ClaseDeliverDB CheckNumChronoPostFR(string trackingNumber) {
            Regex regex = new Regex(@"^E[A-Z][0-9]{9}FR$|^F[A-Z][0-9]{9}FR$|^H[A-Z][0-9]{9}FR$|^K[A-Z][0-9]{9}FR$|^L[A-Z][0-9]{9}FR$|^M[A-Z][0-9]{9}FR$|^B[A-Z][0-9]{9}FR$|^6M[0-9]{11}$|^6W[0-9]{11}$|^[0-9]{14}K$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverChronoPostFR());
        }


        /// <summary>
        /// CPT, six digits, four letters and seven digits, 20 characters, for example
        /// CPT123456ABCD1234567.
        /// </summary>
        private ClaseDeliverDB CheckNumChukou1(string trackingNumber) {
            Regex regex = new Regex(@"^CPT[0-9]{6}[A-Z]{4}[0-9]{7}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverChukou1());
        }


        /// <summary>
        /// CJSG, two letters and eight digits, 14 characters, for example CJSGAB12345678. A later
        /// check accepts any six letters followed by eight digits but excludes the CJSG prefix, so
        /// it leaves this shape alone.
        /// </summary>
        private ClaseDeliverDB CheckNumCJLogisticsSG(string trackingNumber) {
            Regex regex = new Regex(@"^CJSG[A-Z]{2}[0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverCJLogisticsSG());
        }


        /// <summary>
        /// CJ, three letters, ten digits and two letters, 17 characters, for example
        /// CJABC1234567890CN.
        /// </summary>
        private ClaseDeliverDB CheckNumCJPacket(string trackingNumber) {
            Regex regex = new Regex(@"^CJ[A-Z]{3}[0-9]{10}[A-Z]{2}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverCJPacket());
        }


        private ClaseDeliverDB CheckNumCNEExpress(string trackingNumber) {
            return null;
        }

        /// <summary>
        /// Either CNFR, or FR plus two letters, then 12 or 13 digits and HD. CNFR123456789012HD (18
        /// characters) and FRAB1234567890123HD (19 characters) both pass.
        /// </summary>
        private ClaseDeliverDB CheckNumColicoli(string trackingNumber) {
            Regex regex = new Regex(@"^CNFR[0-9]{12,13}HD$|^FR[A-Z]{2}[0-9]{12,13}HD$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverColicoli());
        }

        /// <summary>
        /// Four shapes: seventeen digits; 3, eleven digits, a letter and four digits (17
        /// characters, for example 312345678901A1234); a letter and sixteen digits; or two letters
        /// and ten digits, unless the prefix is GB. AB1234567890 is accepted here, while
        /// GB1234567890 is rejected by the lookahead and matches a later check that names that
        /// prefix.
        /// </summary>
        private ClaseDeliverDB CheckNumColisPrive(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{17}$|^3[0-9]{11}[A-Z][0-9]{4}$|^[A-Z][0-9]{16}$|^(?!GB)[A-Z]{2}[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverColisPrive());
        }


        /// <summary>
        /// C-led S10 codes with the FR suffix, or 13-character codes made of a digit, a second
        /// character such as a letter or digit, and eleven digits. When the second character is a
        /// digit, the lead must be 8 or 6. 8123456789012 and 6A12345678901 pass, 1A12345678901
        /// passes through the last branch, and 1123456789012 fails.
        /// </summary>
        private ClaseDeliverDB CheckNumColissimo(string trackingNumber) {
            Regex regex = new Regex(@"^C[A-Z][0-9]{9}FR$|^8([A-Z|0-9])[0-9]{11}$|^6([A-Z|0-9])[0-9]{11}$|^[0-9][A-Z][0-9]{11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverColissimo());
        }


        private ClaseDeliverDB CheckNumCollectPlus(string trackingNumber) {
            return null;
        }

        /// <summary>
        /// BR-suffix S10 codes with first letter R, A, E, D, M, V, C, L, J or P, for example
        /// DA123456789BR, plus the LX...CN form shared with several checks. D-led BR codes also
        /// match a later check.
        /// </summary>
        private ClaseDeliverDB CheckNumCorreios(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}BR$|^A[A-Z][0-9]{9}BR$|^E[A-Z][0-9]{9}BR$|^D[A-Z][0-9]{9}BR$|^M[A-Z][0-9]{9}BR$|^V[A-Z][0-9]{9}BR$|^C[A-Z][0-9]{9}BR$|^L[A-Z][0-9]{9}BR$|^J[A-Z][0-9]{9}BR$|^P[A-Z][0-9]{9}BR$|^LX[0-9]{9}CN$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverCorreios());
        }


        private ClaseDeliverDB CheckNumCorreosChile(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// Several long forms plus ES-suffix S10 codes. P, a letter, fifteen letters or digits,
        /// five digits and a letter makes 23 characters. U, a letter, 2 or 3 digits, 1 or 2
        /// letters, 16 or 17 digits and a letter spans 22 to 25. CD, twenty letters or digits and a
        /// letter makes 23. PC, two letters and nineteen digits makes 23. The S10 branches take
        /// first letters R, A, E, D, M, V, C, L or P, for example PQ123456789ES.
        /// </summary>
        private ClaseDeliverDB CheckNumCorreosES(string trackingNumber) {
            Regex regex = new Regex(@"^P[A-Z]([0-9]|[A-Z]){15}[0-9]{5}[A-Z]$|^U[A-Z][0-9]{2,3}[A-Z]{1,2}[0-9]{16,17}[A-Z]$|^CD([0-9]|[A-Z]){20}[A-Z]$|^R[A-Z][0-9]{9}ES$|^A[A-Z][0-9]{9}ES$|^E[A-Z][0-9]{9}ES$|^D[A-Z][0-9]{9}ES$|^M[A-Z][0-9]{9}ES$|^V[A-Z][0-9]{9}ES$|^C[A-Z][0-9]{9}ES$|^L[A-Z][0-9]{9}ES$|^J[A-Z][0-9]{9}BR$|^P[A-Z][0-9]{9}ES$|^PC[A-Z]{2}[0-9]{19}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverCorreosES());
        }


        /// <summary>
        /// Either twenty-three or sixteen digits and no length in between, for example
        /// 1234567890123456.
        /// </summary>
        private ClaseDeliverDB CheckNumCorreosExpress(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{23}$|^[0-9]{16}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverCorreosExpress());
        }


        private ClaseDeliverDB CheckNumCorreosMexico(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// UY-suffix S10 codes with first letter R, A, E, V, C or L, for example RA123456789UY.
        /// </summary>
        private ClaseDeliverDB CheckNumCorreoUruguayo(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}UY$|^A[A-Z][0-9]{9}UY$|^E[A-Z][0-9]{9}UY$|^V[A-Z][0-9]{9}UY$|^C[A-Z][0-9]{9}UY$|^L[A-Z][0-9]{9}UY$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverCorreoUruguayo());
        }


        /// <summary>
        /// Twelve digits with no 77/78 lookahead, so 771234567890 still matches here, although
        /// several (?!7[7-8]) checks reject it.
        /// </summary>
        private ClaseDeliverDB CheckNumCourierCenter(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverCourierCenter());
        }


        /// <summary>
        /// CP followed by 12 to 15 letters or digits, 14 to 17 characters in total, for example
        /// CP1234567890AB.
        /// </summary>
        private ClaseDeliverDB CheckNumCouriersPlease(string trackingNumber) {
            Regex regex = new Regex(@"^CP([A-Z|0-9]){12,15}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverCouriersPlease());
        }


        /// <summary>
        /// Exactly thirteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumCQL(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{13}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverCQL());
        }


        /// <summary>
        /// PT-suffix S10 codes with first letter R, A, E, V, C, L or O, for example OA123456789PT.
        /// </summary>
        private ClaseDeliverDB CheckNumCTT(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}PT$|^A[A-Z][0-9]{9}PT$|^E[A-Z][0-9]{9}PT$|^V[A-Z][0-9]{9}PT$|^C[A-Z][0-9]{9}PT$|^L[A-Z][0-9]{9}PT$|^O[A-Z][0-9]{9}PT$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverCTT());
        }


        /// <summary>
        /// Exactly twenty-two digits with no prefix lookahead. 22-digit numbers starting 92 to 95,
        /// which several checks turn away, are accepted here.
        /// </summary>
        private ClaseDeliverDB CheckNumCTTExpress(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{22}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverCTTExpress());
        }


        /// <summary>
        /// Five letters and eight digits, 13 characters, for example ABCDE12345678.
        /// </summary>
        private ClaseDeliverDB CheckNumCycloon(string trackingNumber) {
            Regex regex = new Regex(@"^[A-Z]{5}[0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverCycloon());
        }


        /// <summary>
        /// CY-suffix S10 codes with first letter R, A, E, V, C or L.
        /// </summary>
        private ClaseDeliverDB CheckNumCyprusPost(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}CY$|^A[A-Z][0-9]{9}CY$|^E[A-Z][0-9]{9}CY$|^V[A-Z][0-9]{9}CY$|^C[A-Z][0-9]{9}CY$|^L[A-Z][0-9]{9}CY$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverCyprusPost());
        }


        /// <summary>
        /// Twenty digits not starting with 0034, or eleven digits. 12345678901234567890 passes.
        /// 00341234567890123456 fails here but satisfies the 0034 branch of a later check. Eleven
        /// digits such as 12345678901 pass without any lookahead.
        /// </summary>
        private ClaseDeliverDB CheckNumDachser(string trackingNumber) {
            Regex regex = new Regex(@"^(?!0034)[0-9]{20}$|^[0-9]{11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDachser());
        }


        /// <summary>
        /// The same twenty-digit rule with the 0034 exclusion, without the 11-digit branch. Several
        /// checks in this pass share it.
        /// </summary>
        private ClaseDeliverDB CheckNumDAO365(string trackingNumber) {
            Regex regex = new Regex(@"^(?!0034)[0-9]{20}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDAO365());
        }


        /// <summary>
        /// Three letters and seven digits, for example ABC1234567. This is identical to an earlier
        /// check's pattern.
        /// </summary>
        private ClaseDeliverDB CheckNumDayross(string trackingNumber) {
            Regex regex = new Regex(@"^[A-Z]{3}[0-9]{7}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDayross());
        }


        /// <summary>
        /// Exactly fourteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumDBSchenker(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{14}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDBSchenker());
        }


        /// <summary>
        /// Twelve digits not starting with 77 or 78: 123456789012 passes and 781234567890 fails.
        /// Many checks repeat this exact pattern, so a 12-digit number usually yields a long
        /// candidate list.
        /// </summary>
        private ClaseDeliverDB CheckNumDelhivery(string trackingNumber) {
            Regex regex = new Regex(@"^(?!7[7-8])[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDelhivery());
        }


        /// <summary>
        /// Any six letters or digits, for example AB12CD or 123456. It therefore overlaps the
        /// six-digit and S-led six-character checks.
        /// </summary>
        private ClaseDeliverDB CheckNumDelnext(string trackingNumber) {
            Regex regex = new Regex(@"^([0-9]|[A-Z]){6}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDelnext());
        }

        private ClaseDeliverDB CheckNumDeltec(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// Exactly eleven digits.
        /// </summary>
        private ClaseDeliverDB CheckNumDerKurier(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDerKurier());
        }


        private ClaseDeliverDB CheckNumDeutschePost(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// One letter and eight digits, nine characters, for example A12345678.
        /// </summary>
        private ClaseDeliverDB CheckNumDicom(string trackingNumber) {
            Regex regex = new Regex(@"^[A-Z][0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDicom());
        }


        /// <summary>
        /// Alternatives are: ten digits; JJD with 13, 18, 20, 21 or 24 digits, where the 18-digit
        /// form may end in a letter; 0034 or 34 plus sixteen digits; twelve digits not starting 77
        /// or 78; DE-suffix S10 codes starting C, R or L; and A followed by nineteen letters or
        /// digits. The last branch rejects input whose first nineteen characters are all letters,
        /// so A1234567890123456789 passes and AAAAAAAAAAAAAAAAAAA1 fails. 00341234567890123456
        /// lands here, while the twenty-digit checks with (?!0034) turn it away.
        /// </summary>
        private ClaseDeliverDB CheckNumDHL(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{10}$|^JJD[0-9]{20}$|^JJD[0-9]{18}$|^JJD[0-9]{18}[A-Z]$|^JJD[0-9]{13}$|^JJD[0-9]{24}$|^JJD[0-9]{21}$|^0034[0-9]{16}$|^34[0-9]{16}$|^(?!7[7-8])[0-9]{12}$|^C[A-Z][0-9]{9}DE$|^R[A-Z][0-9]{9}DE$|^L[A-Z][0-9]{9}DE$|^(?![A-Z]{19,20})A([A-Z]|[0-9]){19}$");
            
            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDHL());
        }
        
        
        /// <summary>
        /// Nine digits, or WAO and seven digits, for example WAO1234567.
        /// </summary>
        private ClaseDeliverDB CheckNumDHLActiveTracing(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{9}$|^WAO[0-9]{7}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDHLActiveTracing());
        }
        
        
        /// <summary>
        /// One digit, two letters and four digits, seven characters, for example 1AB2345.
        /// </summary>
        private ClaseDeliverDB CheckNumDHLAirFreight(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9][A-Z]{2}[0-9]{4}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDHLAirFreight());
        }
        
        
        /// <summary>
        /// Exactly five digits, for example 12345, the shortest form any check in this pass
        /// accepts.
        /// </summary>
        private ClaseDeliverDB CheckNumDHLDeliverIT(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{5}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDHLDeliverIT());
        }
        
        
        /// <summary>
        /// Accepts 21 to 25 digits not starting with 92 to 95; GM and eighteen digits; sixteen or
        /// eight digits; HK, three letters, SHI and thirteen digits (21 characters); or CN, three
        /// to six letters and nine to seventeen digits. The lookahead turns away
        /// 9212345678901234567890, while 9612345678901234567890 passes.
        /// </summary>
        private ClaseDeliverDB CheckNumDHLeCommerce(string trackingNumber) {
            Regex regex = new Regex(@"^(?!9[2-5])[0-9]{21,25}$|^GM[0-9]{18}$|^[0-9]{16}$|^HK[A-Z]{3}SHI[0-9]{13}$|^[0-9]{8}$|^CN[A-Z]{3,6}[0-9]{9,17}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDHLeCommerce());
        }
        
        
        /// <summary>
        /// 3SP, two letters and eight digits, 13 characters, for example 3SPAB12345678.
        /// </summary>
        private ClaseDeliverDB CheckNumDHLParcelNL(string trackingNumber) {
            Regex regex = new Regex(@"^3SP[A-Z]{2}[0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDHLParcelNL());
        }
        
        
        /// <summary>
        /// Ten or eleven digits, so it overlaps both the 10-digit and the 11-digit groups of
        /// checks.
        /// </summary>
        private ClaseDeliverDB CheckNumDHLParcelPL(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{10,11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDHLParcelPL());
        }
        
        
        /// <summary>
        /// JJD and twenty digits (23 characters), or ten digits. The multi-branch check earlier in
        /// the pass also contains both shapes.
        /// </summary>
        private ClaseDeliverDB CheckNumDHLParcelPT(string trackingNumber) {
            Regex regex = new Regex(@"^JJD[0-9]{20}$|^[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDHLParcelPT());
        }

        private ClaseDeliverDB CheckNumDHLSpain(string trackingNumber) {
            return null;
        }


        private ClaseDeliverDB CheckNumDhtExpress(string trackingNumber) {
            return null;
        }

        /// <summary>
        /// Exactly thirteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumDirectFreightAU(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{13}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDirectFreightAU());
        }


        /// <summary>
        /// DX, four letters and seven digits, 13 characters, for example DXABCD1234567, or nine
        /// digits.
        /// </summary>
        private ClaseDeliverDB CheckNumDinamex(string trackingNumber) {
            Regex regex = new Regex(@"^DX[A-Z]{4}[0-9]{7}$|^[0-9]{9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDinamex());
        }

        /// <summary>
        /// RE, nine digits and SE, for example RE123456789SE. This is also an S10 shape that the
        /// R-led SE-suffix branch of a later check accepts.
        /// </summary>
        private ClaseDeliverDB CheckNumDirectLink(string trackingNumber) {
            Regex regex = new Regex(@"^RE[0-9]{9}SE$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDirectLink());
        }

        /// <summary>
        /// D-led S10 codes with the BR suffix, also accepted by the broader BR check earlier, or
        /// fourteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumDirectLog(string trackingNumber) {
            Regex regex = new Regex(@"^D[A-Z][0-9]{9}BR$|^[0-9]{14}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDirectLog());
        }


        /// <summary>
        /// Fourteen digits with or without one trailing letter (14 or 15 characters), or three
        /// letters and twenty-two digits (25 characters). 12345678901234K also fits another check's
        /// fourteen-digits-then-K branch.
        /// </summary>
        private ClaseDeliverDB CheckNumDPD(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{14}$|^[0-9]{14}[A-Z]$|^[A-Z]{3}[0-9]{22}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDPD());
        }


        /// <summary>
        /// Twenty-eight digits followed by one letter, 29 characters, for example
        /// 1234567890123456789012345678A. The three digit runs in the pattern simply add up to 13 +
        /// 14 + 1.
        /// </summary>
        private ClaseDeliverDB CheckNumDPDat(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{13}[0-9]{14}([0-9][A-Z])$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDPDat());
        }


        /// <summary>
        /// Exactly sixteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumDPDfr(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{16}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDPDfr());
        }


        /// <summary>
        /// Exactly fourteen digits, the same plain form several checks test.
        /// </summary>
        private ClaseDeliverDB CheckNumDPDhk(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{14}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDPDhk());
        }


        /// <summary>
        /// Exactly eight digits.
        /// </summary>
        private ClaseDeliverDB CheckNumDPDie(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDPDie());
        }


        /// <summary>
        /// Thirteen digits and one more character that may be a digit or letter, 14 characters in
        /// all, for example 1234567890123A or 12345678901234.
        /// </summary>
        private ClaseDeliverDB CheckNumDPDpl(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{13}([0-9|A-Z])$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDPDpl());
        }


        /// <summary>
        /// Exactly fifteen digits, a form shared with other 15-digit checks in this pass.
        /// </summary>
        private ClaseDeliverDB CheckNumDPDpt(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{15}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDPDpt());
        }


        /// <summary>
        /// Two letters and nine digits, 11 characters, for example AB123456789. An S10 code with
        /// its country suffix has 13 characters and does not fit.
        /// </summary>
        private ClaseDeliverDB CheckNumDPDru(string trackingNumber) {
            Regex regex = new Regex(@"^[A-Z]{2}[0-9]{9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDPDru());
        }


        /// <summary>
        /// Ten or fourteen digits but no length in between, so the eleven digits of 12345678901
        /// fail.
        /// </summary>
        private ClaseDeliverDB CheckNumDPDuk(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{10}$|^[0-9]{14}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDPDuk());
        }


        /// <summary>
        /// Twelve digits not starting with 77 or 78.
        /// </summary>
        private ClaseDeliverDB CheckNumDPEX(string trackingNumber) {
            Regex regex = new Regex(@"^(?!7[7-8])[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverDPEX());
        }


        private ClaseDeliverDB CheckNumDSV(string trackingNumber) {
            return null;
        }


        private ClaseDeliverDB CheckNumDTDC(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// Two letters, six digits and two letters, ten characters, for example AB123456CD.
        /// </summary>
        private ClaseDeliverDB CheckNumEasFlex(string trackingNumber) {
            Regex regex = new Regex(@"^[A-Z]{2}[0-9]{6}[A-Z]{2}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverEasFlex());
        }


        /// <summary>
        /// Any twelve digits, including those starting with 77 or 78.
        /// </summary>
        private ClaseDeliverDB CheckNumEasyMail(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverEasyMail());
        }


        /// <summary>
        /// A followed by fifteen digits, 16 characters, for example A123456789012345.
        /// </summary>
        private ClaseDeliverDB CheckNumEcho(string trackingNumber) {
            Regex regex = new Regex(@"^A[0-9]{15}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverEcho());
        }


        /// <summary>
        /// Exactly nine digits.
        /// </summary>
        private ClaseDeliverDB CheckNumEcomExpress(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverEcomExpress());
        }


        /// <summary>
        /// Exactly nine digits, the same test as the previous check, so both add a candidate for
        /// any 9-digit number.
        /// </summary>
        private ClaseDeliverDB CheckNumEcont(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverEcont());
        }


        /// <summary>
        /// CNESP followed by 19 or 20 digits (24 or 25 characters), or any twelve digits with no
        /// 77/78 lookahead.
        /// </summary>
        private ClaseDeliverDB CheckNumEcoScooting(string trackingNumber) {
            Regex regex = new Regex(@"^CNESP[0-9]{19,20}$|^[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverEcoScooting());
        }


        /// <summary>
        /// Four letters and ten digits, 14 characters, for example ABCD1234567890. LNTO1234567890,
        /// the form a later check names, also matches here.
        /// </summary>
        private ClaseDeliverDB CheckNumEkart(string trackingNumber) {
            Regex regex = new Regex(@"^[A-Z]{4}[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverEkart());
        }

        /// <summary>
        /// GR-suffix S10 codes with first letter R, A, E, V, C, L, B, Z or P, for example
        /// BA123456789GR.
        /// </summary>
        private ClaseDeliverDB CheckNumELTA(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}GR$|^A[A-Z][0-9]{9}GR$|^E[A-Z][0-9]{9}GR$|^V[A-Z][0-9]{9}GR$|^C[A-Z][0-9]{9}GR$|^L[A-Z][0-9]{9}GR$|^B[A-Z][0-9]{9}GR$|^Z[A-Z][0-9]{9}GR|^P[A-Z][0-9]{9}GR$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverELTA());
        }


        /// <summary>
        /// Eight digits, or 176, a hyphen and eight digits, for example 176-12345678. The bare
        /// branch overlaps other 8-digit checks, and no other check here accepts the 176- form.
        /// </summary>
        private ClaseDeliverDB CheckNumEmiratesCargo(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{8}$|^176-[0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverEmiratesCargo());
        }


        /// <summary>
        /// AE-suffix S10 codes with first letter R, A, E, V, C, L, B or Z.
        /// </summary>
        private ClaseDeliverDB CheckNumEmiratesPost(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}AE$|^A[A-Z][0-9]{9}AE$|^E[A-Z][0-9]{9}AE$|^V[A-Z][0-9]{9}AE$|^C[A-Z][0-9]{9}AE$|^L[A-Z][0-9]{9}AE$|^B[A-Z][0-9]{9}AE$|^Z[A-Z][0-9]{9}AE$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverEmiratesPost());
        }


        private ClaseDeliverDB CheckNumEmons(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// KP, twelve digits and CN, 16 characters, for example KP123456789012CN. It has three
        /// digits more than an S10 code, so the CN-suffix S10 branches do not match it.
        /// </summary>
        private ClaseDeliverDB CheckNumEMPS(string trackingNumber) {
            Regex regex = new Regex(@"^KP[0-9]{12}CN$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverEMPS());
        }


        /// <summary>
        /// Four digits, a letter, a hyphen and six letters or digits, for example 1234A-AB12CD, or
        /// four digits, a hyphen and twelve letters or digits, for example 1234-ABCDEF123456.
        /// </summary>
        private ClaseDeliverDB CheckNumEntrego(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{4}[A-Z]-([0-9]|[A-Z]){6}$|^[0-9]{4}-([0-9]|[A-Z]){12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverEntrego());
        }


        /// <summary>
        /// Exactly sixteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumEnvialia(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{16}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverEnvialia());
        }


        /// <summary>
        /// EPG and fifteen digits, 18 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumEPostGlobal(string trackingNumber) {
            Regex regex = new Regex(@"^EPG[0-9]{15}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverEPostGlobal());
        }


        /// <summary>
        /// Exactly ten digits.
        /// </summary>
        private ClaseDeliverDB CheckNumEquick(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverEquick());
        }


        /// <summary>
        /// Exactly seven digits.
        /// </summary>
        private ClaseDeliverDB CheckNumEShipper(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{7}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverEShipper());
        }


        /// <summary>
        /// Accepts ten digits; twelve digits, a letter and nine digits (22 characters, for example
        /// 123456789012A123456789); or twenty-two digits. In the last two branches a lookahead
        /// blocks leading 77/78 and 92-95 respectively. Each lookahead reads only the first two
        /// characters, so it applies to the whole string.
        /// </summary>
        private ClaseDeliverDB CheckNumEstafeta(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{10}$|^(?!7[7-8])[0-9]{12}[A-Z][0-9]{9}$|^(?!9[2-5])[0-9]{22}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverEstafeta());
        }


        /// <summary>
        /// Exactly ten digits.
        /// </summary>
        private ClaseDeliverDB CheckNumEstesExpress(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverEstesExpress());
        }


        /// <summary>
        /// Eight digits, or 071, a hyphen and eight digits, for example 071-12345678.
        /// </summary>
        private ClaseDeliverDB CheckNumEthiopianAirlinesCargo(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{8}$|^071-[0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverEthiopianAirlinesCargo());
        }


        /// <summary>
        /// Exactly twenty-four digits.
        /// </summary>
        private ClaseDeliverDB CheckNumEurodis(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{24}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverEurodis());
        }


        /// <summary>
        /// H followed by fifteen letters or digits, 16 characters, for example H1234567890ABCDE.
        /// </summary>
        private ClaseDeliverDB CheckNumEvri(string trackingNumber) {
            Regex regex = new Regex(@"^H([A-Z]|[0-9]){15}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverEvri());
        }


        /// <summary>
        /// H and eight digits, for example H12345678. Every such code also matches the
        /// letter-plus-eight-digits check earlier.
        /// </summary>
        private ClaseDeliverDB CheckNumExpeditors(string trackingNumber) {
            Regex regex = new Regex(@"^H[0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverExpeditors());
        }


        /// <summary>
        /// Exactly twenty-four digits.
        /// </summary>
        private ClaseDeliverDB CheckNumExpressOne(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{24}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverExpressOne());
        }


        /// <summary>
        /// Exactly thirteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumFanCourier(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{13}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverFanCourier());
        }


        /// <summary>
        /// Two letters and ten digits unless the prefix is GB: AU1234567890 passes and GB1234567890
        /// returns null.
        /// </summary>
        private ClaseDeliverDB CheckNumFastwayAustralia(string trackingNumber) {
            Regex regex = new Regex(@"^(?!GB)[A-Z]{2}[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverFastwayAustralia());
        }


        private ClaseDeliverDB CheckNumFastwayIreland(string trackingNumber) {
            return null;
        }


        private ClaseDeliverDB CheckNumFastwayNewZealand(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// Most alternatives here use \b word boundaries instead of ^ and $, so they can match a
        /// digit run inside longer input. A standalone 22-digit run starting with 96, any
        /// standalone 15- or 12-digit run, or a 98-led number written in groups with optional
        /// spaces all pass. After upper-casing, "ORDER 123456789012" matches. The anchored branches
        /// add fifteen digits, twenty-two digits not starting with 92-95, and twenty digits not
        /// starting with 0034.
        /// </summary>
        private ClaseDeliverDB CheckNumFedex(string trackingNumber) {
            Regex regex = new Regex(@"(\b96\d{20}\b)|(\b\d{15}\b)|(\b\d{12}\b)|\b((98\d\d\d\d\d?\d\d\d\d|98\d\d) ?\d\d\d\d ?\d\d\d\d( ?\d\d\d)?)\b|^[0-9]{15}$|^(?!9[2-5])[0-9]{22}$|^(?!0034)[0-9]{20}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverFedEx());
        }


        /// <summary>
        /// GLO, four digits, two letters and eleven digits, 20 characters, for example
        /// GLO1234AB12345678901.
        /// </summary>
        private ClaseDeliverDB CheckNumFedexCrossBorder(string trackingNumber) {
            Regex regex = new Regex(@"^GLO[0-9]{4}[A-Z]{2}[0-9]{11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverFedexCrossBorder());
        }


        /// <summary>
        /// Exactly ten digits.
        /// </summary>
        private ClaseDeliverDB CheckNumFedexFR(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverFedExFR());
        }


        /// <summary>
        /// Exactly thirteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumFedexPL(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{13}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverFedExPL());
        }


        /// <summary>
        /// Twelve digits not starting with 77 or 78, or eleven digits with no lookahead.
        /// </summary>
        private ClaseDeliverDB CheckNumFedexUK(string trackingNumber) {
            Regex regex = new Regex(@"^(?!7[7-8])[0-9]{12}$|^[0-9]{11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverFedExUK());
        }


        /// <summary>
        /// O and ten digits, for example O1234567890. Such a code also fits the
        /// letter-and-ten-digits branch of a later check.
        /// </summary>
        private ClaseDeliverDB CheckNumFercam(string trackingNumber) {
            Regex regex = new Regex(@"^O[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverFercam());
        }

        private ClaseDeliverDB CheckNumFirstFlight(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// FO, three letters and eleven digits, 16 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumFleetOptics(string trackingNumber) {
            Regex regex = new Regex(@"^FO[A-Z]{3}[0-9]{11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverFleetOptics());
        }


        private ClaseDeliverDB CheckNumFlyt(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// Exactly eight digits.
        /// </summary>
        private ClaseDeliverDB CheckNumForwardAir(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverForwardAir());
        }


        /// <summary>
        /// Exactly nine digits.
        /// </summary>
        private ClaseDeliverDB CheckNumGati(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverGati());
        }


        /// <summary>
        /// Eleven to thirteen digits, so it overlaps the 11-, 12- and 13-digit groups at once,
        /// including 12-digit numbers starting with 77 or 78.
        /// </summary>
        private ClaseDeliverDB CheckNumGeis(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{11,13}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverGeis());
        }


        /// <summary>
        /// Exactly ten digits.
        /// </summary>
        private ClaseDeliverDB CheckNumGEL(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverGEL());
        }


        private ClaseDeliverDB CheckNumGeodis(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// Exactly seven digits.
        /// </summary>
        private ClaseDeliverDB CheckNumGFE(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{7}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverGFE());
        }


        /// <summary>
        /// G and eleven digits, 12 characters, for example G12345678901.
        /// </summary>
        private ClaseDeliverDB CheckNumGFSExpress(string trackingNumber) {
            Regex regex = new Regex(@"^G[0-9]{11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverGFSExpress());
        }


        /// <summary>
        /// GU, nine digits and US, for example GU123456789US.
        /// </summary>
        private ClaseDeliverDB CheckNumGlobalPost(string trackingNumber) {
            Regex regex = new Regex(@"^GU[0-9]{9}US$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverGlobalPost());
        }


        private ClaseDeliverDB CheckNumGlobegistics(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// Nine alternatives: bare 9-, 11- and 12-digit numbers, the last not starting with 77/78;
        /// two letters and nine digits unless the prefix is KI; a letter and ten digits; two
        /// letters, seven digits, a hyphen and five digits, as in AB1234567-12345; GLS and
        /// seventeen digits; mixes such as AB1C123456; and 12ABC345. KI123456789 is rejected here
        /// and matches a later check whose pattern starts with KI.
        /// </summary>
        private ClaseDeliverDB CheckNumGLS(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{9}$|^[0-9]{11}$|^(?!KI)[A-Z][A-Z][0-9]{9}$|^(?!7[7-8])[0-9]{12}$|^[A-Z][0-9]{10}$|^[A-Z]{2}[0-9]{7}-[0-9]{5}$|^GLS[0-9]{17}$|^[A-Z]{2}[0-9][A-Z][0-9]{6}$|^[0-9]{2}[A-Z]{3}[0-9]{3}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverGLS());
        }


        /// <summary>
        /// Exactly fourteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumGLSNederland(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{14}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverGLSNederland());
        }


        /// <summary>
        /// Exactly nine digits.
        /// </summary>
        private ClaseDeliverDB CheckNumGLSSpain(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverGLSSpain());
        }


        /// <summary>
        /// Any twelve digits, with no 77/78 lookahead.
        /// </summary>
        private ClaseDeliverDB CheckNumGo(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverGo());
        }


        /// <summary>
        /// Five letters, one digit and six letters, 12 characters, for example ABCDE1FGHIJK.
        /// </summary>
        private ClaseDeliverDB CheckNumGoBolt(string trackingNumber) {
            Regex regex = new Regex(@"^[A-Z]{5}[0-9][A-Z]{6}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverGoBolt());
        }


        /// <summary>
        /// Exactly eleven digits.
        /// </summary>
        private ClaseDeliverDB CheckNumGollog(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverGollog());
        }


        /// <summary>
        /// Four digits, four digits and four letters joined by hyphens, for example 1234-5678-ABCD.
        /// </summary>
        private ClaseDeliverDB CheckNumGoGoXpress(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{4}-[0-9]{4}-[A-Z]{4}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverGoGoXpress());
        }


        /// <summary>
        /// AM-suffix S10 codes with first letter R, A, E, M, V, C or L.
        /// </summary>
        private ClaseDeliverDB CheckNumHayPost(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}AM$|^A[A-Z][0-9]{9}AM$|^E[A-Z][0-9]{9}AM$|^M[A-Z][0-9]{9}AM$|^V[A-Z][0-9]{9}AM$|^C[A-Z][0-9]{9}AM$|^L[A-Z][0-9]{9}AM$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverHayPost());
        }


        private ClaseDeliverDB CheckNumGuangChi(string trackingNumber) {
            Regex regex = new Regex(@"^GCX[A-Z]{2}[0-9]{10}YQ$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverGuangChi());
        }


        /// <summary>
        /// HLCU, two letters and ten digits, 16 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumHapagLloyd(string trackingNumber) {
            Regex regex = new Regex(@"^HLCU[A-Z]{2}[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverHapagLloyd());
        }


        /// <summary>
        /// Accepts sixteen or fourteen digits; 773 plus eleven digits; H plus nineteen digits; or
        /// any 11 to 20 digits not starting with 77 or 78. Only the wide range branch has that
        /// lookahead. 77412345678901 (14 digits) passes through the fixed 14-digit branch, while
        /// 7741234567890 (13 digits) fails.
        /// </summary>
        private ClaseDeliverDB CheckNumHermes(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{16}$|^773[0-9]{11}$|^[0-9]{14}$|^H[0-9]{19}$|^(?!7[7-8])[0-9]{11,20}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverHermes());
        }


        /// <summary>
        /// Exactly nineteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumHermes2Mann(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{19}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverHermes2Mann());
        }


        /// <summary>
        /// Exactly eleven digits.
        /// </summary>
        private ClaseDeliverDB CheckNumHolland(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverHolland());
        }


        private ClaseDeliverDB CheckNumHermesDE(string trackingNumber) {
            Regex regex = new Regex(@"^773[0-9]{11}$|^[0-9]{14}$|^H[0-9]{19}$|^(?!7[7-8])[0-9]{11,20}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverHermesDE());
        }


        /// <summary>
        /// HK-suffix S10 codes with first letter R, A, E, V, C or L.
        /// </summary>
        private ClaseDeliverDB CheckNumHongKongPost(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}HK$|^A[A-Z][0-9]{9}HK$|^E[A-Z][0-9]{9}HK$|^V[A-Z][0-9]{9}HK$|^C[A-Z][0-9]{9}HK$|^L[A-Z][0-9]{9}HK$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverHongKongPost());
        }


        /// <summary>
        /// HR-suffix S10 codes with first letter R, A, E, V, C, L, B, Z or P.
        /// </summary>
        private ClaseDeliverDB CheckNumHrvatskaPosta(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}HR$|^A[A-Z][0-9]{9}HR$|^E[A-Z][0-9]{9}HR$|^V[A-Z][0-9]{9}HR$|^C[A-Z][0-9]{9}HR$|^L[A-Z][0-9]{9}HR$|^B[A-Z][0-9]{9}HR$|^Z[A-Z][0-9]{9}HR|^P[A-Z][0-9]{9}HR$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverHrvatskaPosta());
        }


        /// <summary>
        /// HH, three letters, ten digits and two letters, 17 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumHuaHanLogistics(string trackingNumber) {
            Regex regex = new Regex(@"^HH[A-Z]{3}[0-9]{10}[A-Z]{2}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverHuaHanLogistics());
        }


        /// <summary>
        /// KQX and six digits, for example KQX123456. A broad three-letters-plus-digits check later
        /// in the pass excludes the KQX prefix, so this code does not match there as well.
        /// </summary>
        private ClaseDeliverDB CheckNumHunterExpress(string trackingNumber) {
            Regex regex = new Regex(@"^KQX[0-9]{6}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverHunterExpress());
        }


        private ClaseDeliverDB CheckNumICCWorldwide(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// Exactly sixteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumIDSLogistik(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{16}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverIDSLogistik());
        }


        /// <summary>
        /// KFY, two letters, ten digits and YQ, 17 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumIQuickFish(string trackingNumber) {
            Regex regex = new Regex(@"^KFY[A-Z]{2}[0-9]{10}YQ$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverIQuickFish());
        }


        /// <summary>
        /// Exactly thirteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumIllox(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{13}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverIllox());
        }


        /// <summary>
        /// Exactly thirteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumIML(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{13}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverIML());
        }


        /// <summary>
        /// LNTO and ten digits. The earlier four-letters-ten-digits check also accepts this form.
        /// </summary>
        private ClaseDeliverDB CheckNumIMXPostal(string trackingNumber) {
            Regex regex = new Regex(@"^LNTO[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverIMXPostal());
        }


        /// <summary>
        /// Twenty-four or eight digits.
        /// </summary>
        private ClaseDeliverDB CheckNumInPost(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{24}$|^[0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverInPost());
        }


        /// <summary>
        /// INTLCM, one letter and eight or nine digits, 15 or 16 characters, for example
        /// INTLCMA12345678.
        /// </summary>
        private ClaseDeliverDB CheckNumIntelcom(string trackingNumber) {
            Regex regex = new Regex(@"^INTLCM[A-Z][0-9]{8}$|^INTLCM[A-Z][0-9]{9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverIntelcom());
        }


        /// <summary>
        /// GB and ten digits, the form that two checks with two letters and ten digits exclude. An
        /// earlier check without that exclusion still matches it.
        /// </summary>
        private ClaseDeliverDB CheckNumInterparcel(string trackingNumber) {
            Regex regex = new Regex(@"^GB[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverInterparcel());
        }


        /// <summary>
        /// IL-suffix S10 codes with first letter R, A, E, V, C, L, B or Z, or eight bare digits.
        /// </summary>
        private ClaseDeliverDB CheckNumIsraelPost(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}IL$|^A[A-Z][0-9]{9}IL$|^E[A-Z][0-9]{9}IL$|^V[A-Z][0-9]{9}IL$|^C[A-Z][0-9]{9}IL$|^L[A-Z][0-9]{9}IL$|^B[A-Z][0-9]{9}IL$|^Z[A-Z][0-9]{9}IL$|^[0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverIsraelPost());
        }


        /// <summary>
        /// JP-suffix S10 codes with first letter R, A, E, V, C or L.
        /// </summary>
        private ClaseDeliverDB CheckNumJapanPost(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}JP$|^A[A-Z][0-9]{9}JP$|^E[A-Z][0-9]{9}JP$|^V[A-Z][0-9]{9}JP$|^C[A-Z][0-9]{9}JP$|^L[A-Z][0-9]{9}JP$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverJapanPost());
        }


        /// <summary>
        /// Six letters and eight digits unless the first four are CJSG. ABCDEF12345678 passes.
        /// CJSGAB12345678 is rejected here and matches the earlier check whose pattern starts with
        /// CJSG.
        /// </summary>
        private ClaseDeliverDB CheckNumJerseyPost(string trackingNumber) {
            Regex regex = new Regex(@"^(?!CJSG)[A-Z]{6}[0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverJerseyPost());
        }


        /// <summary>
        /// Exactly nine digits.
        /// </summary>
        private ClaseDeliverDB CheckNumJohnnyAirCargo(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverJohnnyAirCargo());
        }

        /// <summary>
        /// Exactly fifteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumJNE(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{15}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverJNE());
        }


        /// <summary>
        /// Twelve digits not starting with 77 or 78.
        /// </summary>
        private ClaseDeliverDB CheckNumJTExpress(string trackingNumber) {
            Regex regex = new Regex(@"^(?!7[7-8])[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverJTExpress());
        }


        /// <summary>
        /// KR-suffix S10 codes with first letter R, A, E, D, V, C or L.
        /// </summary>
        private ClaseDeliverDB CheckNumKoreaPost(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}KR$|^A[A-Z][0-9]{9}KR$|^E[A-Z][0-9]{9}KR$|^D[A-Z][0-9]{9}KR$|^V[A-Z][0-9]{9}KR$|^C[A-Z][0-9]{9}KR$|^L[A-Z][0-9]{9}KR$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverKoreaPost());
        }


        /// <summary>
        /// Twenty digits not starting with 0034.
        /// </summary>
        private ClaseDeliverDB CheckNumKuhneNagel(string trackingNumber) {
            Regex regex = new Regex(@"^(?!0034)[0-9]{20}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverKuhneNagel());
        }


        /// <summary>
        /// KWT, two letters, ten digits and YQ, 17 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumKWTExpress(string trackingNumber) {
            Regex regex = new Regex(@"^KWT[A-Z]{2}[0-9]{10}YQ$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverKWTExpress());
        }


        /// <summary>
        /// LDLBUS and nine digits; LTN, eight digits, a letter and a digit, for example
        /// LTN12345678A1; or LPR with 17 to 19 digits, 20 to 22 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumLandmark(string trackingNumber) {
            Regex regex = new Regex(@"^LDLBUS[0-9]{9}$|^LTN[0-9]{8}[A-Z][0-9]$|^LPR[0-9]{17,19}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverLandmark());
        }


        /// <summary>
        /// LAO, two letters, ten digits and two letters, 17 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumLaosPost(string trackingNumber) {
            Regex regex = new Regex(@"^LAO[A-Z]{2}[0-9]{10}[A-Z]{2}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverLaosPost());
        }


        /// <summary>
        /// FR-suffix S10 codes starting R, A or V, or a digit, a letter and eleven digits, 13
        /// characters, for example 1A12345678901. That last branch is identical to one in an
        /// earlier check.
        /// </summary>
        private ClaseDeliverDB CheckNumLaPoste(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}FR$|^A[A-Z][0-9]{9}FR$|^V[A-Z][0-9]{9}FR$|^[0-9][A-Z][0-9]{11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverLaPoste());
        }


        /// <summary>
        /// LX and eight digits, 10 characters and so shorter than the LX...CN form of other checks,
        /// or 1LS with 12 to 18 letters or digits and an optional hyphen and digit at the end, for
        /// example 1LS123456789012-1.
        /// </summary>
        private ClaseDeliverDB CheckNumLaserShip(string trackingNumber) {
            Regex regex = new Regex(@"^LX[0-9]{8}$|^1LS([0-9]|[A-Z]){12,18}(-[0-9])?$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverLaserShip());
        }


        /// <summary>
        /// LV-suffix S10 codes with first letter R, A, E, M, V, C or L.
        /// </summary>
        private ClaseDeliverDB CheckNumLatvijasPastas(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}LV$|^A[A-Z][0-9]{9}LV$|^E[A-Z][0-9]{9}LV$|^M[A-Z][0-9]{9}LV$|^V[A-Z][0-9]{9}LV$|^C[A-Z][0-9]{9}LV$|^L[A-Z][0-9]{9}LV$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverLatvijasPastas());
        }


        /// <summary>
        /// LZD, two letters and twelve digits, 17 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumLazada(string trackingNumber) {
            Regex regex = new Regex(@"^LZD[A-Z]{2}[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverLazada());
        }


        /// <summary>
        /// Ten or twelve digits, with no 77/78 lookahead on the twelve.
        /// </summary>
        private ClaseDeliverDB CheckNumLBCExpress(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{10}$|^[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverLBCExpress());
        }


        /// <summary>
        /// LDT, nine digits and two letters, 14 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumLDTGYL(string trackingNumber) {
            Regex regex = new Regex(@"^LDT[0-9]{9}[A-Z]{2}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverLDTGYL());
        }


        /// <summary>
        /// KI and nine digits, the form an earlier check excludes with (?!KI), or nine bare digits.
        /// </summary>
        private ClaseDeliverDB CheckNumLeopards(string trackingNumber) {
            Regex regex = new Regex(@"^KI[0-9]{9}$|^[0-9]{9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverLeopards());
        }


        /// <summary>
        /// Exactly sixteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumLTianExpress(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{16}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverLTianExpress());
        }


        /// <summary>
        /// LT-suffix S10 codes with first letter R, A, E, M, V, C or L.
        /// </summary>
        private ClaseDeliverDB CheckNumLietuvosPastas(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}LT$|^A[A-Z][0-9]{9}LT$|^E[A-Z][0-9]{9}LT$|^M[A-Z][0-9]{9}LT$|^V[A-Z][0-9]{9}LT$|^C[A-Z][0-9]{9}LT$|^L[A-Z][0-9]{9}LT$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverLietuvosPastas());
        }


        /// <summary>
        /// AM, nine digits and LO, for example AM123456789LO.
        /// </summary>
        private ClaseDeliverDB CheckNumLoggi(string trackingNumber) {
            Regex regex = new Regex(@"^AM[0-9]{9}LO$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverLoggi());
        }


        /// <summary>
        /// DPT and six digits, a prefix that the broad three-letter check later in the pass
        /// excludes.
        /// </summary>
        private ClaseDeliverDB CheckNumLontexCargo(string trackingNumber) {
            Regex regex = new Regex(@"^DPT[0-9]{6}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverLontexCargo());
        }


        /// <summary>
        /// Three letters, two digits, a letter, five digits and a letter, 12 characters, for
        /// example ABC12D34567E.
        /// </summary>
        private ClaseDeliverDB CheckNumLoomisExpress(string trackingNumber) {
            Regex regex = new Regex(@"^[A-Z]{3}[0-9]{2}[A-Z][0-9]{5}[A-Z]$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverLoomisExpress());
        }


        /// <summary>
        /// DS and six digits, for example DS123456.
        /// </summary>
        private ClaseDeliverDB CheckNumLSO(string trackingNumber) {
            Regex regex = new Regex(@"^DS[0-9]{6}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverLSO());
        }


        /// <summary>
        /// 020, then a hyphen or a slash, then eight digits. 020-12345678 and 020/12345678 pass;
        /// 02012345678 fails.
        /// </summary>
        private ClaseDeliverDB CheckNumLufthansa(string trackingNumber) {
            Regex regex = new Regex(@"^020-[0-9]{8}$|^020/[0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverLufthansa());
        }


        /// <summary>
        /// LU-suffix S10 codes with first letter R, A, E, M, V, C or L, or 23W and seven digits.
        /// </summary>
        private ClaseDeliverDB CheckNumLuxembourgPost(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}LU$|^A[A-Z][0-9]{9}LU$|^E[A-Z][0-9]{9}LU$|^M[A-Z][0-9]{9}LU$|^V[A-Z][0-9]{9}LU$|^C[A-Z][0-9]{9}LU$|^L[A-Z][0-9]{9}LU$|^23W[0-9]{7}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverLuxembourgPost());
        }


        /// <summary>
        /// Exactly seven digits.
        /// </summary>
        private ClaseDeliverDB CheckNumLynden(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{7}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverLynden());
        }


        /// <summary>
        /// HU-suffix S10 codes with first letter R, A, E, M, V, C or L.
        /// </summary>
        private ClaseDeliverDB CheckNumMagyarPosta(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}HU$|^A[A-Z][0-9]{9}HU$|^E[A-Z][0-9]{9}HU$|^M[A-Z][0-9]{9}HU$|^V[A-Z][0-9]{9}HU$|^C[A-Z][0-9]{9}HU$|^L[A-Z][0-9]{9}HU$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverMagyarPosta());
        }


        /// <summary>
        /// MMX, two letters, nine digits and a letter, 15 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumMailAmericas(string trackingNumber) {
            Regex regex = new Regex(@"^MMX[A-Z]{2}[0-9]{9}[A-Z]$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverMailAmericas());
        }


        /// <summary>
        /// MFW and eight digits. MFW12345678 also satisfies other checks that accept three letters
        /// followed by digits.
        /// </summary>
        private ClaseDeliverDB CheckNumMainFreight(string trackingNumber) {
            Regex regex = new Regex(@"^MFW[0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverMainFreight());
        }


        /// <summary>
        /// Exactly seven digits.
        /// </summary>
        private ClaseDeliverDB CheckNumMasKargo(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{7}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverMasKargo());
        }


        /// <summary>
        /// MA and nineteen digits, or MH, nine digits and FI. A later FI-suffix check excludes MH
        /// with (?!MH), so among the FI checks only this one matches MH123456789FI.
        /// </summary>
        private ClaseDeliverDB CheckNumMatkahuolto(string trackingNumber) {
            Regex regex = new Regex(@"^MA[0-9]{19}$|^MH[0-9]{9}FI$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverMatkahuolto());
        }


        /// <summary>
        /// Three letters and ten digits, 13 characters, for example ABC1234567890.
        /// </summary>
        private ClaseDeliverDB CheckNumMeest(string trackingNumber) {
            Regex regex = new Regex(@"^[A-Z]{3}[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverMeest());
        }


        private ClaseDeliverDB CheckNumMeestExpressUkr(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// MX, three letters, ten digits and YQ, 17 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumMiusonExpress(string trackingNumber) {
            Regex regex = new Regex(@"^MX[A-Z]{3}[0-9]{10}YQ$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverMiusonExpress());
        }


        /// <summary>
        /// Seven to nine digits, or twenty-six digits not starting with 92 to 95.
        /// </summary>
        private ClaseDeliverDB CheckNumMondialRelay(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{7,9}$|^(?!9[2-5])[0-9]{26}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverMondialRelay());
        }


        private ClaseDeliverDB CheckNumMoroccoPost(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// Twelve digits not starting with 77 or 78.
        /// </summary>
        private ClaseDeliverDB CheckNumMRW(string trackingNumber) {
            Regex regex = new Regex(@"^(?!7[7-8])[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverMRW());
        }


        /// <summary>
        /// MEDULA and six digits, 12 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumMSC(string trackingNumber) {
            Regex regex = new Regex(@"^MEDULA[0-9]{6}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverMSC());
        }


        private ClaseDeliverDB CheckNumMySEKO(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// Four digits, a slash and eight digits, for example 1234/12345678. The backslash only
        /// escapes the slash, and the slash is required.
        /// </summary>
        private ClaseDeliverDB CheckNumNacex(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{4}\/[0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverNacex());
        }


        /// <summary>
        /// Exactly eight digits.
        /// </summary>
        private ClaseDeliverDB CheckNumNaqelExpress(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverNaqelExpress());
        }


        /// <summary>
        /// Exactly nine digits.
        /// </summary>
        private ClaseDeliverDB CheckNumNationex(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverNationex());
        }


        /// <summary>
        /// STC, two letters and 10 to 15 digits, 15 to 20 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumNexive(string trackingNumber) {
            Regex regex = new Regex(@"^STC[A-Z]{2}[0-9]{10,15}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverNexive());
        }


        private ClaseDeliverDB CheckNumNewgistics(string trackingNumber) {
            Regex regex = new Regex(@"^(?!9[2-5])[0-9]{22}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverNewgistics());
        }


        /// <summary>
        /// NZ-suffix S10 codes with first letter R, A, E, D, V, C or L, ten bare digits, or the
        /// shared LX...CN form.
        /// </summary>
        private ClaseDeliverDB CheckNumNewZealandPost(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}NZ$|^A[A-Z][0-9]{9}NZ$|^E[A-Z][0-9]{9}NZ$|^D[A-Z][0-9]{9}NZ$|^V[A-Z][0-9]{9}NZ$|^C[A-Z][0-9]{9}NZ$|^L[A-Z][0-9]{9}NZ$|^[0-9]{10}$|^LX[0-9]{9}CN$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverNewZealandPost());
        }


        private ClaseDeliverDB CheckNumNightline(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// SHP, six digits and eight letters or digits, 17 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumNinjaVanPH(string trackingNumber) {
            Regex regex = new Regex(@"^SHP[0-9]{6}([0-9]|[A-Z]){8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverNinjaVanPH());
        }


        /// <summary>
        /// NVSG, five letters and nine digits, 18 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumNinjaVanSG(string trackingNumber) {
            Regex regex = new Regex(@"^NVSG[A-Z]{5}[0-9]{9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverNinjaVanSG());
        }


        /// <summary>
        /// Three letters and twelve digits, 15 characters. These codes also fall inside the
        /// three-letters-with-6-to-13-digits branch of a later check.
        /// </summary>
        private ClaseDeliverDB CheckNumNorks(string trackingNumber) {
            Regex regex = new Regex(@"^[A-Z]{3}[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverNorks());
        }


        private ClaseDeliverDB CheckNumNovaPoshta(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// Exactly eleven digits.
        /// </summary>
        private ClaseDeliverDB CheckNumOCSWorldwide(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverOCSWorldwide());
        }


        /// <summary>
        /// Exactly eleven digits.
        /// </summary>
        private ClaseDeliverDB CheckNumOldDominion(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverOldDominion());
        }


        /// <summary>
        /// Any two letters, nine digits and OM. Unlike many other suffix checks here, it does not
        /// limit the first letter to a list.
        /// </summary>
        private ClaseDeliverDB CheckNumOmanPost(string trackingNumber) {
            Regex regex = new Regex(@"^[A-Z]{2}[0-9]{9}OM$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverOmanPost());
        }


        private ClaseDeliverDB CheckNumOmniParcel(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// C123 plus eleven digits, or C plus fourteen digits. Both are 15 characters, and every
        /// C123 number also fits the second branch.
        /// </summary>
        private ClaseDeliverDB CheckNumOnTrac(string trackingNumber) {
            Regex regex = new Regex(@"^C123[0-9]{11}$|^C[0-9]{14}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverOnTrac());
        }


        /// <summary>
        /// OPT and fourteen digits, 17 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumOptima(string trackingNumber) {
            Regex regex = new Regex(@"^OPT[0-9]{14}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverOptima());
        }


        /// <summary>
        /// Two letters, twenty-three digits and three letters or digits, 28 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumOrangeConnex(string trackingNumber) {
            Regex regex = new Regex(@"^[A-Z]{2}[0-9]{23}([0-9]|[A-Z]){3}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverOrangeConnex());
        }


        /// <summary>
        /// Twenty-two digits not starting with 92 to 95.
        /// </summary>
        private ClaseDeliverDB CheckNumOSMWorldwide(string trackingNumber) {
            Regex regex = new Regex(@"^(?!9[2-5])[0-9]{22}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverOSMWorldwide());
        }


        /// <summary>
        /// Exactly eighteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumPaack(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{18}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPaack());
        }


        /// <summary>
        /// IT and eighteen letters or digits, 20 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumPacklink(string trackingNumber) {
            Regex regex = new Regex(@"^IT([A-Z]|[0-9]){18}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPacklink());
        }


        /// <summary>
        /// Exactly twenty digits, including those starting with 0034 that other twenty-digit checks
        /// refuse.
        /// </summary>
        private ClaseDeliverDB CheckNumPackliPunkt(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{20}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPackliPunkt());
        }


        /// <summary>
        /// Exactly thirteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumPaczkawRuchu(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{13}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPaczkawRuchu());
        }


        private ClaseDeliverDB CheckNumPakistanPost(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// Two letters, sixteen digits and two letters, 20 characters, the same shape as one branch
        /// of an earlier check.
        /// </summary>
        private ClaseDeliverDB CheckNumPakTrac(string trackingNumber) {
            Regex regex = new Regex(@"^[A-Z]{2}[0-9]{16}[A-Z]{2}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPakTrac());
        }


        /// <summary>
        /// IT and ten digits. The code also fits the two-letters-ten-digits checks, which exclude
        /// only GB.
        /// </summary>
        private ClaseDeliverDB CheckNumPallexItalia(string trackingNumber) {
            Regex regex = new Regex(@"^IT[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPallexItalia());
        }


        /// <summary>
        /// Exactly eleven digits.
        /// </summary>
        private ClaseDeliverDB CheckNumPaquetexpress(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPaquetexpress());
        }


        private ClaseDeliverDB CheckNumPanAsia(string trackingNumber) {
            Regex regex = new Regex(@"^35[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPanAsia());
        }


        /// <summary>
        /// P2G and 8 to 10 digits, 11 to 13 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumParcel2Go(string trackingNumber) {
            Regex regex = new Regex(@"^P2G[0-9]{8,10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverParcel2Go());
        }


        /// <summary>
        /// The two-letter prefixes ML, UD, UF, AH, UG, UH, TF, TG or TY with seven digits (9
        /// characters, for example TY1234567); four letters, seven digits and GB (13 characters);
        /// or P, three letters and ten digits (14 characters).
        /// </summary>
        private ClaseDeliverDB CheckNumParcelForce(string trackingNumber) {
            Regex regex = new Regex(@"^ML[0-9]{7}$|^UD[0-9]{7}$|^UF[0-9]{7}$|^AH[0-9]{7}$|^UG[0-9]{7}$|^UH[0-9]{7}$|^TF[0-9]{7}$|^TG[0-9]{7}$|^TY[0-9]{7}$|^[A-Z]{4}[0-9]{7}GB$|^P[A-Z]{3}[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverParcelForce());
        }


        /// <summary>
        /// One letter, two digits, three letters and ten digits, 16 characters, for example
        /// A12BCD1234567890.
        /// </summary>
        private ClaseDeliverDB CheckNumParcelHero(string trackingNumber) {
            Regex regex = new Regex(@"^[A-Z][0-9]{2}[A-Z]{3}[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverParcelHero());
        }


        /// <summary>
        /// PS and nine letters or digits, 11 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumPassMyParcel(string trackingNumber) {
            Regex regex = new Regex(@"^PS([0-9|A-Z]){9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPassMyParcel());
        }


        /// <summary>
        /// PG, ten digits and two letters, 14 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumPassport(string trackingNumber) {
            Regex regex = new Regex(@"^PG[0-9]{10}[A-Z]{2}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPassport());
        }


        /// <summary>
        /// 400 and thirteen digits, 16 digits in all, so other checks also see it as a plain
        /// 16-digit number.
        /// </summary>
        private ClaseDeliverDB CheckNumPCFCorp(string trackingNumber) {
            Regex regex = new Regex(@"^400[0-9]{13}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPCFCorp());
        }


        /// <summary>
        /// NEXAU, ten digits and two letters, 17 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumPFLogistics(string trackingNumber) {
            Regex regex = new Regex(@"^NEXAU[0-9]{10}[A-Z]{2}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPFLogistics());
        }


        /// <summary>
        /// PH-suffix S10 codes with first letter R, A, E, V, C or L, or twenty-nine digits.
        /// </summary>
        private ClaseDeliverDB CheckNumPhilPost(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}PH$|^A[A-Z][0-9]{9}PH$|^E[A-Z][0-9]{9}PH$|^V[A-Z][0-9]{9}PH$|^C[A-Z][0-9]{9}PH$|^L[A-Z][0-9]{9}PH$|^[0-9]{29}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPhilPost());
        }


        /// <summary>
        /// PA and ten digits, for example PA1234567890. It also fits the two-letters-ten-digits
        /// checks.
        /// </summary>
        private ClaseDeliverDB CheckNumPiggyShip(string trackingNumber) {
            Regex regex = new Regex(@"^PA[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPiggyShip());
        }


        /// <summary>
        /// Exactly nine digits.
        /// </summary>
        private ClaseDeliverDB CheckNumPilot(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPilot());
        }


        /// <summary>
        /// UPA, two letters and fifteen digits (20 characters), or PB, three letters and nine
        /// digits (14 characters).
        /// </summary>
        private ClaseDeliverDB CheckNumPitneyBowes(string trackingNumber) {
            Regex regex = new Regex(@"^UPA[A-Z]{2}[0-9]{15}$|^PB[A-Z]{3}[0-9]{9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPitneyBowes());
        }


        /// <summary>
        /// Five digits, any single character and ten digits, 16 characters, for example
        /// 12345.1234567890.
        /// </summary>
        private ClaseDeliverDB CheckNumPlanzerPaket(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{5}.[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPlanzerPaket());
        }


        /// <summary>
        /// 00 followed by 17 or 18 digits whose first two are not 34, 19 or 20 characters in all;
        /// PL-suffix S10 codes starting R, E, A, C, V or L; or PX and ten digits. The lookahead
        /// sits after the 00, so 0012345678901234567 passes and 0034567890123456789 fails.
        /// </summary>
        private ClaseDeliverDB CheckNumPocztaPolska(string trackingNumber) {
            Regex regex = new Regex(@"^00(?!34)[0-9]{17,18}$|^R[A-Z][0-9]{9}PL$|^E[A-Z][0-9]{9}PL$|^A[A-Z][0-9]{9}PL$|^C[A-Z][0-9]{9}PL$|^V[A-Z][0-9]{9}PL$|^L[A-Z][0-9]{9}PL$|^PX[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPocztaPolska());
        }

        /// <summary>
        /// MY-suffix S10 codes with first letter R, A, E, V, C or L, or SY, three letters and eight
        /// digits, 13 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumPosMalaysia(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}MY$|^A[A-Z][0-9]{9}MY$|^E[A-Z][0-9]{9}MY$|^V[A-Z][0-9]{9}MY$|^C[A-Z][0-9]{9}MY$|^L[A-Z][0-9]{9}MY$|^SY[A-Z]{3}[0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPosMalaysia());
        }

        /// <summary>
        /// D, eleven letters or digits and one of RR, CC, AS or AR (14 characters), or MD-suffix
        /// S10 codes starting C, E, H, R or V.
        /// </summary>
        private ClaseDeliverDB CheckNumPostaMoldovei(string trackingNumber) {
            Regex regex = new Regex(@"^D([A-Z]|[0-9]){11}RR$|^D([A-Z]|[0-9]){11}CC$|^D([A-Z]|[0-9]){11}AS$|^D([A-Z]|[0-9]){11}AR$|^C[A-Z][0-9]{9}MD$|^E[A-Z][0-9]{9}MD$|^H[A-Z][0-9]{9}MD$|^R[A-Z][0-9]{9}MD$|^V[A-Z][0-9]{9}MD$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPostaMoldovei());
        }


        /// <summary>
        /// PPLUS and eight digits, 13 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumPostaPlus(string trackingNumber) {
            Regex regex = new Regex(@"^PPLUS[0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPostaPlus());
        }


        /// <summary>
        /// SI-suffix S10 codes with first letter R, A, E, X, K, Z, V, C or L.
        /// </summary>
        private ClaseDeliverDB CheckNumPostaSlovenije(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}SI$|^A[A-Z][0-9]{9}SI$|^E[A-Z][0-9]{9}SI$|^X[A-Z][0-9]{9}SI$|^K[A-Z][0-9]{9}SI$|^Z[A-Z][0-9]{9}SI$|^V[A-Z][0-9]{9}SI$|^C[A-Z][0-9]{9}SI$|^L[A-Z][0-9]{9}SI$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPostaSlovenije());
        }


        /// <summary>
        /// SK-suffix S10 codes with the same first letters as the previous check: R, A, E, X, K, Z,
        /// V, C or L.
        /// </summary>
        private ClaseDeliverDB CheckNumPostaSlovenska(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}SK$|^A[A-Z][0-9]{9}SK$|^E[A-Z][0-9]{9}SK$|^X[A-Z][0-9]{9}SK$|^K[A-Z][0-9]{9}SK$|^Z[A-Z][0-9]{9}SK$|^V[A-Z][0-9]{9}SK$|^C[A-Z][0-9]{9}SK$|^L[A-Z][0-9]{9}SK$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPostaSlovenska());
        }


        /// <summary>
        /// IT-suffix S10 codes starting A, E, X, K, Z, V, C or L, with no R among them, or 285,
        /// three digits, a letter and six digits, for example 285123A123456. A later check rejects
        /// that second form with (?!285).
        /// </summary>
        private ClaseDeliverDB CheckNumPosteItaliane(string trackingNumber) {
            Regex regex = new Regex(@"^A[A-Z][0-9]{9}IT$|^E[A-Z][0-9]{9}IT$|^X[A-Z][0-9]{9}IT$|^K[A-Z][0-9]{9}IT$|^Z[A-Z][0-9]{9}IT$|^V[A-Z][0-9]{9}IT$|^C[A-Z][0-9]{9}IT$|^L[A-Z][0-9]{9}IT$|^285[0-9]{3}[A-Z][0-9]{6}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPosteItaliane());
        }


        /// <summary>
        /// NO-suffix S10 codes with first letter R, A, E, X, K, Z, V, C or L, or eighteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumPostenNorge(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}NO$|^A[A-Z][0-9]{9}NO$|^E[A-Z][0-9]{9}NO$|^X[A-Z][0-9]{9}NO$|^K[A-Z][0-9]{9}NO$|^Z[A-Z][0-9]{9}NO$|^V[A-Z][0-9]{9}NO$|^C[A-Z][0-9]{9}NO$|^L[A-Z][0-9]{9}NO$|^[0-9]{18}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPostenNorge());
        }


        private ClaseDeliverDB CheckNumPostesrpske(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// FI-suffix S10 codes starting R, A, E, M, V, C or L, with MH excluded so that
        /// MH123456789FI matches only the earlier check listing MH; MX, a letter, nine digits and
        /// XX; or JJFI, a letter or digit and 9 to 16 digits, 14 to 21 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumPosti(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}FI$|^A[A-Z][0-9]{9}FI$|^E[A-Z][0-9]{9}FI$|^(?!MH)M[A-Z][0-9]{9}FI$|^V[A-Z][0-9]{9}FI$|^C[A-Z][0-9]{9}FI$|^L[A-Z][0-9]{9}FI$|^MX[A-Z][0-9]{9}XX$|^JJFI([A-Z]|[0-9])[0-9]{9,16}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPosti());
        }


        /// <summary>
        /// IN-suffix S10 codes with first letter R, A, E, V, C or L. A later check has the same
        /// list and adds two SG-suffix forms.
        /// </summary>
        private ClaseDeliverDB CheckNumPostIndia(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}IN$|^A[A-Z][0-9]{9}IN$|^E[A-Z][0-9]{9}IN$|^V[A-Z][0-9]{9}IN$|^C[A-Z][0-9]{9}IN$|^L[A-Z][0-9]{9}IN$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPostIndia());
        }


        /// <summary>
        /// IR-suffix S10 codes with first letter R, A, E, V, C or L, or twenty-four digits.
        /// </summary>
        private ClaseDeliverDB CheckNumPostIran(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}IR$|^A[A-Z][0-9]{9}IR$|^E[A-Z][0-9]{9}IR$|^V[A-Z][0-9]{9}IR$|^C[A-Z][0-9]{9}IR$|^L[A-Z][0-9]{9}IR$|^[0-9]{24}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPostIran());
        }


        /// <summary>
        /// 3S, KB or CD followed by four letters and 7 to 9 digits, 13 to 15 characters, for
        /// example 3SABCD1234567, or any two letters, nine digits and NL.
        /// </summary>
        private ClaseDeliverDB CheckNumPostNL(string trackingNumber) {
            Regex regex = new Regex(@"^3S[A-Z]{4}[0-9]{7,9}$|^KB[A-Z]{4}[0-9]{7,9}$|^CD[A-Z]{4}[0-9]{7,9}$|^[A-Z]{2}[0-9]{9}NL$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPostNL());
        }


        /// <summary>
        /// SE-suffix S10 codes starting R, A, E, U, V, C or L; eleven digits followed by SE; the
        /// shared LX...CN form; or twenty digits not starting with 0034.
        /// </summary>
        private ClaseDeliverDB CheckNumPostNord(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}SE$|^A[A-Z][0-9]{9}SE$|^E[A-Z][0-9]{9}SE$|^U[A-Z][0-9]{9}SE$|^V[A-Z][0-9]{9}SE$|^C[A-Z][0-9]{9}SE$|^L[A-Z][0-9]{9}SE$|^[0-9]{11}SE$|^LX[0-9]{9}CN$|^(?!0034)[0-9]{20}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPostNord());
        }


        /// <summary>
        /// RS-suffix S10 codes with first letter R, A, E, U, V, C or L.
        /// </summary>
        private ClaseDeliverDB CheckNumPostSerbia(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}RS$|^A[A-Z][0-9]{9}RS$|^E[A-Z][0-9]{9}RS$|^U[A-Z][0-9]{9}RS$|^V[A-Z][0-9]{9}RS$|^C[A-Z][0-9]{9}RS$|^L[A-Z][0-9]{9}RS$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPostSerbia());
        }


        private ClaseDeliverDB CheckNumPosturinn(string trackingNumber) {
            return null;
        }


        private ClaseDeliverDB CheckNumPostPlus(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// Exactly fourteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumPrimeTime(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{14}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPrimeTime());
        }

        private ClaseDeliverDB CheckNumPTS(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// TR-suffix S10 codes with first letter R, A, E, V, C, L, B or Z.
        /// </summary>
        private ClaseDeliverDB CheckNumPTT(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}TR$|^A[A-Z][0-9]{9}TR$|^E[A-Z][0-9]{9}TR$|^V[A-Z][0-9]{9}TR$|^C[A-Z][0-9]{9}TR$|^L[A-Z][0-9]{9}TR$|^B[A-Z][0-9]{9}TR$|^Z[A-Z][0-9]{9}TR$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPTT());
        }


        /// <summary>
        /// Twelve digits not starting with 77 or 78, eleven digits, or three letters and nine
        /// digits, for example ABC123456789.
        /// </summary>
        private ClaseDeliverDB CheckNumPurolator(string trackingNumber) {
            Regex regex = new Regex(@"^(?!7[7-8])[0-9]{12}$|^[0-9]{11}$|^[A-Z]{3}[0-9]{9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPurolator());
        }


        /// <summary>
        /// Exactly sixteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumPuroPost(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{16}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverPuroPost());
        }


        /// <summary>
        /// 157, a hyphen and eight digits. There is no bare-digit branch, so 12345678 on its own
        /// never matches here.
        /// </summary>
        private ClaseDeliverDB CheckNumQatarAirways(string trackingNumber) {
            Regex regex = new Regex(@"^157-[0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverQatarAirways());
        }


        private ClaseDeliverDB CheckNumQuantium(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// LM and eight digits, for example LM12345678.
        /// </summary>
        private ClaseDeliverDB CheckNumRaben(string trackingNumber) {
            Regex regex = new Regex(@"^LM[0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverRaben());
        }


        private ClaseDeliverDB CheckNumRapidPoste(string trackingNumber) {
            return null;
        }


        private ClaseDeliverDB CheckNumRedur(string trackingNumber) {
            return null;
        }

        private ClaseDeliverDB CheckNumRedyser(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverRedyser());
        }


        /// <summary>
        /// AM and twelve digits, 14 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumRelaisColis(string trackingNumber) {
            Regex regex = new Regex(@"^AM[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverRelaisColis());
        }


        /// <summary>
        /// Ten or fourteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumRincos(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{10}$|^[0-9]{14}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverRincos());
        }


        /// <summary>
        /// One letter and nine digits, ten characters, for example A123456789.
        /// </summary>
        private ClaseDeliverDB CheckNumRLCarriers(string trackingNumber) {
            Regex regex = new Regex(@"^[A-Z][0-9]{9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverRLCarriers());
        }


        /// <summary>
        /// Exactly nine digits.
        /// </summary>
        private ClaseDeliverDB CheckNumRoadrunnerFreight(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverRoadrunnerFreight());
        }


        /// <summary>
        /// GB-suffix S10 codes with first letter R, A, B, J, S, V, F, K, Z, E, C or L, plus the
        /// shared LX...CN form.
        /// </summary>
        private ClaseDeliverDB CheckNumRoyalMail(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}GB$|^A[A-Z][0-9]{9}GB$|^B[A-Z][0-9]{9}GB$|^J[A-Z][0-9]{9}GB$|^S[A-Z][0-9]{9}GB$|^V[A-Z][0-9]{9}GB$|^A[A-Z][0-9]{9}GB$|^F[A-Z][0-9]{9}GB$|^K[A-Z][0-9]{9}GB$|^Z[A-Z][0-9]{9}GB$|^E[A-Z][0-9]{9}GB$|^C[A-Z][0-9]{9}GB$|^L[A-Z][0-9]{9}GB$|^LX[0-9]{9}CN$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverRoyalMail());
        }


        /// <summary>
        /// Exactly fifteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumRoyalShipments(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{15}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverRoyalShipments());
        }


        /// <summary>
        /// RU-suffix S10 codes with first letter R, A, E, P, V, C or L; fourteen digits; or LQ or
        /// LM with nine digits and CN. Those last two forms also fit the L-led CN branches of
        /// earlier checks.
        /// </summary>
        private ClaseDeliverDB CheckNumRussianPost(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}RU$|^A[A-Z][0-9]{9}RU$|^E[A-Z][0-9]{9}RU$|^P[A-Z][0-9]{9}RU$|^V[A-Z][0-9]{9}RU$|^C[A-Z][0-9]{9}RU$|^L[A-Z][0-9]{9}RU$|^[0-9]{14}$|^LQ[0-9]{9}CN$|^LM[0-9]{9}CN$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverRussianPost());
        }


        /// <summary>
        /// Twelve digits not starting with 77 or 78.
        /// </summary>
        private ClaseDeliverDB CheckNumSaia(string trackingNumber) {
            Regex regex = new Regex(@"^(?!7[7-8])[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSaia());
        }


        /// <summary>
        /// Twelve digits not starting with 77 or 78.
        /// </summary>
        private ClaseDeliverDB CheckNumSagawa(string trackingNumber) {
            Regex regex = new Regex(@"^(?!7[7-8])[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSagawa());
        }


        /// <summary>
        /// Exactly eleven digits.
        /// </summary>
        private ClaseDeliverDB CheckNumSaudiaCargo(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSaudiaCargo());
        }


        /// <summary>
        /// S10 codes with suffix AR or SA and first letter R, A, E, P, V, C or L, for example
        /// RA123456789SA.
        /// </summary>
        private ClaseDeliverDB CheckNumSaudiPost(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}AR$|^A[A-Z][0-9]{9}AR$|^E[A-Z][0-9]{9}AR$|^P[A-Z][0-9]{9}AR$|^V[A-Z][0-9]{9}AR$|^C[A-Z][0-9]{9}AR$|^L[A-Z][0-9]{9}AR|^R[A-Z][0-9]{9}SA$|^A[A-Z][0-9]{9}SA$|^E[A-Z][0-9]{9}SA$|^P[A-Z][0-9]{9}SA$|^V[A-Z][0-9]{9}SA$|^C[A-Z][0-9]{9}SA$|^L[A-Z][0-9]{9}SA$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSaudiPost());
        }

        /// <summary>
        /// Eight digits, a hyphen and one digit, for example 12345678-9.
        /// </summary>
        private ClaseDeliverDB CheckNumSefl(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{8}-[0-9]$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSefl());
        }


        /// <summary>
        /// Twelve digits not starting with 77 or 78.
        /// </summary>
        private ClaseDeliverDB CheckNumSending(string trackingNumber) {
            Regex regex = new Regex(@"^(?!7[7-8])[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSending());
        }


        /// <summary>
        /// S and five letters or digits, six characters, for example S12AB3. Every such code also
        /// fits the earlier six-character letters-or-digits check.
        /// </summary>
        private ClaseDeliverDB CheckNumSendle(string trackingNumber) {
            Regex regex = new Regex(@"^S([A-Z]|[0-9]){5}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSendle());
        }


        /// <summary>
        /// ZN and eleven letters or digits, 13 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumSendX(string trackingNumber) {
            Regex regex = new Regex(@"^ZN([A-Z]|[0-9]){11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSendX());
        }


        /// <summary>
        /// SFC and sixteen letters or digits, 19 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumSFC(string trackingNumber) {
            Regex regex = new Regex(@"^SFC([A-Z]|[0-9]){16}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSFC());
        }


        /// <summary>
        /// Two, four and four letters or digits joined by hyphens, 12 characters, for example
        /// AB-1234-CD56, or REC and twelve letters or digits.
        /// </summary>
        private ClaseDeliverDB CheckNumSeur(string trackingNumber) {
            Regex regex = new Regex(@"^([A-Z]|[0-9]){2}-([A-Z]|[0-9]){4}-([A-Z]|[0-9]){4}$|^REC([0-9]|[A-Z]){12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSeur());
        }


        /// <summary>
        /// Twelve digits not starting with 77 or 78, or SF and thirteen digits. The second branch
        /// is exactly the next check's pattern.
        /// </summary>
        private ClaseDeliverDB CheckNumSFExpress(string trackingNumber) {
            Regex regex = new Regex(@"^(?!7[7-8])[0-9]{12}$|^SF[0-9]{13}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSFExpress());
        }


        /// <summary>
        /// SF and thirteen digits, 15 characters, for example SF1234567890123.
        /// </summary>
        private ClaseDeliverDB CheckNumSFExpressInternational(string trackingNumber) {
            Regex regex = new Regex(@"^SF[0-9]{13}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSFExpressInternational());
        }


        /// <summary>
        /// SF and nine letters or digits, 11 characters, so it cannot match the 15-character SF
        /// form of the previous two checks.
        /// </summary>
        private ClaseDeliverDB CheckNumShadowFax(string trackingNumber) {
            Regex regex = new Regex(@"^SF([A-Z|0-9]){9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverShadowFax());
        }

        private ClaseDeliverDB CheckNumShopeeXpress(string trackingNumber) {
            Regex regex = new Regex(@"^PH[0-9]{11,12}[A-Z]$|SPEPH[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverShopeeXpress());
        }


        /// <summary>
        /// Twelve digits not starting with 77 or 78, or thirteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumShreeMaruti(string trackingNumber) {
            Regex regex = new Regex(@"^(?!7[7-8])[0-9]{12}$|^[0-9]{13}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverShreeMaruti());
        }


        /// <summary>
        /// Twelve digits not starting with 77 or 78.
        /// </summary>
        private ClaseDeliverDB CheckNumShreeTirupati(string trackingNumber) {
            Regex regex = new Regex(@"^(?!7[7-8])[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverShreeTirupati());
        }


        /// <summary>
        /// 618, a hyphen and eight digits, for example 618-12345678.
        /// </summary>
        private ClaseDeliverDB CheckNumSIACargo(string trackingNumber) {
            Regex regex = new Regex(@"^618-[0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSIACargo());
        }


        /// <summary>
        /// SG-suffix S10 codes starting R, A or V; XR or XC with eleven digits; the shared LX...CN
        /// form; or P and twelve digits.
        /// </summary>
        private ClaseDeliverDB CheckNumSingaporePost(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}SG$|^A[A-Z][0-9]{9}SG$|^V[A-Z][0-9]{9}SG$|^XR[0-9]{11}$|^XC[0-9]{11}$|^LX[0-9]{9}CN$|^P[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSingaporePost());
        }

        /// <summary>
        /// Exactly nine digits.
        /// </summary>
        private ClaseDeliverDB CheckNumSkyKing(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSkyKing());
        }


        private ClaseDeliverDB CheckNumSkynet(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// Twelve digits not starting with 77 or 78.
        /// </summary>
        private ClaseDeliverDB CheckNumSMSA(string trackingNumber) {
            Regex regex = new Regex(@"^(?!7[7-8])[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSMSA());
        }


        /// <summary>
        /// Two letters, nine digits and one letter, 12 characters, one short of an S10 code.
        /// </summary>
        private ClaseDeliverDB CheckNumSpeedAF(string trackingNumber) {
            Regex regex = new Regex(@"^[A-Z]{2}[0-9]{9}[A-Z]$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSpeedAF());
        }

        /// <summary>
        /// SP and eighteen digits, 20 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumSpeeDee(string trackingNumber) {
            Regex regex = new Regex(@"^SP[0-9]{18}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSpeeDee());
        }


        /// <summary>
        /// Twelve digits not starting with 77 or 78.
        /// </summary>
        private ClaseDeliverDB CheckNumSpeedex(string trackingNumber) {
            Regex regex = new Regex(@"^(?!7[7-8])[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSpeedex());
        }


        /// <summary>
        /// IN-suffix S10 codes with first letter R, A, E, V, C or L, plus E- or L-led codes with
        /// the SG suffix.
        /// </summary>
        private ClaseDeliverDB CheckNumSpeedPost(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}IN$|^A[A-Z][0-9]{9}IN$|^E[A-Z][0-9]{9}IN$|^V[A-Z][0-9]{9}IN$|^C[A-Z][0-9]{9}IN$|^L[A-Z][0-9]{9}IN$|^E[A-Z][0-9]{9}SG$|^L[A-Z][0-9]{9}SG$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSpeedPost());
        }


        private ClaseDeliverDB CheckNumSpeedX(string trackingNumber) {
            Regex regex = new Regex(@"^SPX([A-Z}|[0-9]){4}[0-9]{11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSpeedX());
        }


        /// <summary>
        /// Exactly eleven digits.
        /// </summary>
        private ClaseDeliverDB CheckNumSpeedybg(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSpeedybg());
        }


        private ClaseDeliverDB CheckNumSPExpress(string trackingNumber) {
            return null;
        }


        private ClaseDeliverDB CheckNumSpring(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// FSTE, six digits and four letters, 14 characters, for example FSTE123456ABCD.
        /// </summary>
        private ClaseDeliverDB CheckNumStallionExpress(string trackingNumber) {
            Regex regex = new Regex(@"^FSTE[0-9]{6}[A-Z]{4}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverStallionExpress());
        }


        /// <summary>
        /// Exactly eight digits.
        /// </summary>
        private ClaseDeliverDB CheckNumStarTrack(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverStarTrack());
        }


        private ClaseDeliverDB CheckNumStarTrackExpress(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// S and twelve digits, 13 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumStone3PL(string trackingNumber) {
            Regex regex = new Regex(@"^S[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverStone3PL());
        }


        /// <summary>
        /// Exactly ten digits.
        /// </summary>
        private ClaseDeliverDB CheckNumSuzhan(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSuzhan());
        }

        private ClaseDeliverDB CheckNumSwiship(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// CH-suffix S10 codes with first letter R, A, E, V, C or L, or 9 followed by seventeen
        /// digits, 18 digits in all.
        /// </summary>
        private ClaseDeliverDB CheckNumSwissPost(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}CH$|^A[A-Z][0-9]{9}CH$|^E[A-Z][0-9]{9}CH$|^V[A-Z][0-9]{9}CH$|^C[A-Z][0-9]{9}CH$|^L[A-Z][0-9]{9}CH$|^9[0-9]{17}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSwissPost());
        }


        /// <summary>
        /// Twenty digits not starting with 0034.
        /// </summary>
        private ClaseDeliverDB CheckNumSwissPostCargo(string trackingNumber) {
            Regex regex = new Regex(@"^(?!0034)[0-9]{20}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSwissPostCargo());
        }


        /// <summary>
        /// SYBA, a letter and eight digits; SY, two letters and nine digits; or SY and eleven
        /// digits; each is 13 characters. Any number passing the SYBA branch, such as
        /// SYBAX12345678, also passes an earlier SY-three-letters-eight-digits branch, so it yields
        /// at least two candidates.
        /// </summary>
        private ClaseDeliverDB CheckNumSytrack(string trackingNumber) {
            Regex regex = new Regex(@"^SYBA[A-Z][0-9]{8}$|^SY[A-Z]{2}[0-9]{9}$|^SY[0-9]{11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSytrack());
        }


        /// <summary>
        /// QBS, nine digits and CD, 14 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumSzQingbei(string trackingNumber) {
            Regex regex = new Regex(@"^QBS[0-9]{9}CD$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverSzQingbei());
        }


        /// <summary>
        /// PBAA and nine digits, 13 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumTaiwanPost(string trackingNumber) {
            Regex regex = new Regex(@"^PBAA[0-9]{9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverTaiwanPost());
        }


        /// <summary>
        /// Exactly ten digits.
        /// </summary>
        private ClaseDeliverDB CheckNumTaxydromiki(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverTaxydromiki());
        }


        /// <summary>
        /// Exactly ten digits.
        /// </summary>
        private ClaseDeliverDB CheckNumTCS(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverTCS());
        }


        /// <summary>
        /// 9999 and eight digits. This is a 12-digit number, so it also matches the 12-digit
        /// checks.
        /// </summary>
        private ClaseDeliverDB CheckNumTDN(string trackingNumber) {
            Regex regex = new Regex(@"^9999[0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverTDN());
        }


        /// <summary>
        /// M, three letters and six digits, ten characters, for example MABC123456.
        /// </summary>
        private ClaseDeliverDB CheckNumTeamGlobalExpress(string trackingNumber) {
            Regex regex = new Regex(@"^M[A-Z]{3}[0-9]{6}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverTeamGlobalExpress());
        }


        /// <summary>
        /// CN, two letters and eleven digits, 15 characters, identical to a branch of an earlier
        /// check.
        /// </summary>
        private ClaseDeliverDB CheckNumTechMox(string trackingNumber) {
            Regex regex = new Regex(@"^CN[A-Z]{2}[0-9]{11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverTechMox());
        }


        /// <summary>
        /// OZWOPT and four digits, ten characters.
        /// </summary>
        private ClaseDeliverDB CheckNumTFMXpress(string trackingNumber) {
            Regex regex = new Regex(@"^OZWOPT[0-9]{4}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverTFMXpress());
        }


        /// <summary>
        /// TH-suffix S10 codes with first letter R, A, E, V, C or L.
        /// </summary>
        private ClaseDeliverDB CheckNumThailandPost(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}TH$|^A[A-Z][0-9]{9}TH$|^E[A-Z][0-9]{9}TH$|^V[A-Z][0-9]{9}TH$|^C[A-Z][0-9]{9}TH$|^L[A-Z][0-9]{9}TH$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverThailandPost());
        }


        private ClaseDeliverDB CheckNumTianma(string trackingNumber) {
            Regex regex = new Regex(@"^XY[A-Z]{3}[0-9]{10}YQ$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverTianma());
        }


        /// <summary>
        /// Three letters, TIG and five digits, 11 characters, for example ABCTIG12345.
        /// </summary>
        private ClaseDeliverDB CheckNumTIG(string trackingNumber) {
            Regex regex = new Regex(@"^[A-Z]{3}TIG[0-9]{5}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverTIG());
        }


        /// <summary>
        /// Ten digits, or twenty-two digits not starting with 92 to 95.
        /// </summary>
        private ClaseDeliverDB CheckNumTipsa(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{10}$|^(?!9[2-5])[0-9]{22}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverTipsa());
        }


        /// <summary>
        /// Accepts nine digits; G, a letter, nine digits and WW; three letters and 6 to 13 digits
        /// unless the prefix is UBY, DPT or KQX; or two letters and eight or nine digits. The three
        /// lookaheads all test from position zero. So DPT123456 and KQX123456, which earlier checks
        /// claim by prefix, return null here, while ABC123456 passes.
        /// </summary>
        private ClaseDeliverDB CheckNumTNT(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{9}$|^G[A-Z][0-9]{9}WW$|^(?!UBY)(?!DPT)(?!KQX)[A-Z]{3}[0-9]{6,13}$|^[A-Z]{2}[0-9]{8,9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverTNT());
        }


        private ClaseDeliverDB CheckNumTNTau(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// Nine or sixteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumTNTfr(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{9}$|^[0-9]{16}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverTNTfr());
        }

        private ClaseDeliverDB CheckNumTollIPEC(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// TO-suffix S10 codes with first letter R, A, E, V, C or L.
        /// </summary>
        private ClaseDeliverDB CheckNumTongaPost(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}TO$|^A[A-Z][0-9]{9}TO$|^E[A-Z][0-9]{9}TO$|^V[A-Z][0-9]{9}TO$|^C[A-Z][0-9]{9}TO$|^L[A-Z][0-9]{9}TO$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverTongaPost());
        }


        /// <summary>
        /// TY, three letters, ten digits and YQ, 17 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumTopyou(string trackingNumber) {
            Regex regex = new Regex(@"^TY[A-Z]{3}[0-9]{10}YQ$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverTopyou());
        }

        private ClaseDeliverDB CheckNumTourline(string trackingNumber) {
            return null;
        }


        private ClaseDeliverDB CheckNumTPC(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// Exactly ten digits.
        /// </summary>
        private ClaseDeliverDB CheckNumTrackon(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverTrackon());
        }


        private ClaseDeliverDB CheckNumTrakPak(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// T and seventeen digits, 18 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumTransMission(string trackingNumber) {
            Regex regex = new Regex(@"^T[0-9]{17}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverTransMission());
        }


        /// <summary>
        /// Twenty-four or ten digits.
        /// </summary>
        private ClaseDeliverDB CheckNumTransOFlex(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{24}$|^[0-9]{10}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverTransOFlex());
        }


        /// <summary>
        /// 235, a hyphen and eight digits, for example 235-12345678.
        /// </summary>
        private ClaseDeliverDB CheckNumTurkishAirlines(string trackingNumber) {
            Regex regex = new Regex(@"^235-[0-9]{8}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverTurkishAirlines());
        }


        /// <summary>
        /// Six digits, one letter and six digits unless the number starts with 285, or nine digits.
        /// 123456A123456 passes. 285123A123456 fails here and matches an earlier check that names
        /// the 285 prefix.
        /// </summary>
        private ClaseDeliverDB CheckNumTWSExpress(string trackingNumber) {
            Regex regex = new Regex(@"^(?!285)[0-9]{6}[A-Z]{1}[0-9]{6}$|^[0-9]{9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverTWSExpress());
        }


        /// <summary>
        /// Exactly sixteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumUBI(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{16}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverUBI());
        }


        /// <summary>
        /// Exactly six digits.
        /// </summary>
        private ClaseDeliverDB CheckNumUdaanExpress(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{6}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverUdaanExpress());
        }


        /// <summary>
        /// Exactly fourteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumUKMail(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{14}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverUKMail());
        }


        private ClaseDeliverDB CheckNumUkrPoshta(string trackingNumber) {
            return null;
        }


        private ClaseDeliverDB CheckNumUniversalPostalUnion(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// UU, two letters and twelve digits, 16 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumUniUni(string trackingNumber) {
            Regex regex = new Regex(@"^UU[A-Z]{2}[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverUniUni());
        }


        /// <summary>
        /// Accepts 1Z and sixteen letters or digits, 18 characters, for example 1Z12345678ABCDEFGH.
        /// It also takes twelve digits not starting with 77 or 78, T and ten digits, nine digits,
        /// and 801 with fifteen digits. A last branch takes MI, six digits and 1 to 22 more digits,
        /// 9 to 30 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumUPS(string trackingNumber) {
            Regex regex = new Regex(@"^1Z([A-Z]|[0-9]){16}$|^(?!7[7-8])[0-9]{12}$|^T[0-9]{10}$|^[0-9]{9}$|^MI[0-9]{6}[0-9]{1,22}$|^801[0-9]{15}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverUPS());
        }


        /// <summary>
        /// Three digits and four letters or digits, seven characters, for example 123AB45. A
        /// seven-digit number also passes, so this overlaps the 7-digit checks.
        /// </summary>
        private ClaseDeliverDB CheckNumUPSAccessPoint(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{3}([A-Z|0-9]){4}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverUPSAccessPoint());
        }


        /// <summary>
        /// AEI, three letters and eleven digits, 17 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumUPSiParcel(string trackingNumber) {
            Regex regex = new Regex(@"^AEI[A-Z]{3}[0-9]{11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverUPSiParcel());
        }


        /// <summary>
        /// Exactly sixteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumUrvaam(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{16}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverUrvaam());
        }


        /// <summary>
        /// Accepts 22-digit numbers starting with 92, 93, 94 or 95, and 92 with twenty-four more
        /// digits. 94, 93, 95 and 82 starts may also be spaced in groups, as in 9400 1234 5678 9012
        /// 3456 78. Also accepted: 82 and eight digits, US-suffix codes starting EC, EL, EA or CP,
        /// and LW, LT, LK or LS with nine digits and CN. Finally, any 22 or 30 digits pass, so the
        /// 92-95 starts that (?!9[2-5]) checks refuse match here.
        /// </summary>
        private ClaseDeliverDB CheckNumUSPS(string trackingNumber) {
            Regex regex = new Regex(@"^94[0-9]{20}$|^94[0-9][0-9] [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{2}$|^93[0-9][0-9] [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{2}$|^95[0-9][0-9] [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{2}$|^82[0-9][0-9] [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{2}$|^93[0-9]{20}$|^92[0-9]{20}$|^92[0-9]{24}$|^95[0-9]{20}$|^82[0-9]{8}$|^EC[0-9]{9}US$|^EL[0-9]{9}US$|^92[0-9]{20}$|^EA[0-9]{9}US$|^CP[0-9]{9}US$|^LW[0-9]{9}CN$|^LT[0-9]{9}CN$|^LK[0-9]{9}CN$|^LS[0-9]{9}CN$|^[0-9]{22}$|^[0-9]{30}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverUSPS());
        }


        /// <summary>
        /// VN-suffix S10 codes with first letter R, A, E, V, C or L.
        /// </summary>
        private ClaseDeliverDB CheckNumVietnamPost(string trackingNumber) {
            Regex regex = new Regex(@"^R[A-Z][0-9]{9}VN$|^A[A-Z][0-9]{9}VN$|^E[A-Z][0-9]{9}VN$|^V[A-Z][0-9]{9}VN$|^C[A-Z][0-9]{9}VN$|^L[A-Z][0-9]{9}VN$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverVietnamPost());
        }


        /// <summary>
        /// WNBA, one letter, ten digits and two letters, 17 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumWanbExpress(string trackingNumber) {
            Regex regex = new Regex(@"^WNBA[A-Z][0-9]{10}[A-Z]{2}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverWanbExpress());
        }


        /// <summary>
        /// WELG, one letter, ten digits and two letters, 17 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumWeLogistics(string trackingNumber) {
            Regex regex = new Regex(@"^WELG[A-Z][0-9]{10}[A-Z]{2}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverWeLogistics());
        }


        /// <summary>
        /// ID18, twelve digits and CN, 18 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumWinit(string trackingNumber) {
            Regex regex = new Regex(@"^ID18[0-9]{12}CN$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverWinit());
        }


        /// <summary>
        /// Accepts 8 and ten digits, which is also a plain 11-digit number, and UD with nine digits
        /// and CN. It also takes W with nine digits and DLEB, or WI with 11 or 12 digits and 2 or 3
        /// letters.
        /// </summary>
        private ClaseDeliverDB CheckNumWishPost(string trackingNumber) {
            Regex regex = new Regex(@"^8[0-9]{10}$|^UD[0-9]{9}CN$|^W[0-9]{9}DLEB$|^WI[0-9]{11,12}[A-Z]{2,3}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverWishPost());
        }


        /// <summary>
        /// Five letters and seven digits, 12 characters, for example ABCDE1234567.
        /// </summary>
        private ClaseDeliverDB CheckNumWnDirect(string trackingNumber) {
            Regex regex = new Regex(@"^[A-Z]{5}[0-9]{7}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverWnDirect());
        }


        /// <summary>
        /// P and eleven digits, 12 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumWowExpress(string trackingNumber) {
            Regex regex = new Regex(@"^P[0-9]{11}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverWowExpress());
        }


        /// <summary>
        /// PH and thirteen digits, 15 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumXDELogistics(string trackingNumber) {
            Regex regex = new Regex(@"^PH[0-9]{13}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverXDELogistics());
        }

        private ClaseDeliverDB CheckNumXDP(string trackingNumber) {
            return null;
        }


        private ClaseDeliverDB CheckNumXPO(string trackingNumber) {
            return null;
        }


        /// <summary>
        /// Exactly fourteen digits.
        /// </summary>
        private ClaseDeliverDB CheckNumXpressBees(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{14}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverXpressBees());
        }


        /// <summary>
        /// Twelve digits not starting with 77 or 78.
        /// </summary>
        private ClaseDeliverDB CheckNumYamato(string trackingNumber) {
            Regex regex = new Regex(@"^(?!7[7-8])[0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverYamato());
        }


        /// <summary>
        /// Two letters, nine digits and YP, or S and fourteen digits, for example S12345678901234.
        /// </summary>
        private ClaseDeliverDB CheckNumYanwen(string trackingNumber) {
            Regex regex = new Regex(@"^[A-Z]{2}[0-9]{9}YP$|^S[0-9]{14}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverYanwen());
        }


        /// <summary>
        /// YDH, three letters, nine digits and YQ, 17 characters. It has one digit fewer than the
        /// other YQ-suffix forms.
        /// </summary>
        private ClaseDeliverDB CheckNumYDH(string trackingNumber) {
            Regex regex = new Regex(@"^YDH[A-Z]{3}[0-9]{9}YQ$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverYDH());
        }


        /// <summary>
        /// JD or TD with sixteen digits (18 characters), or JJD with sixteen digits (19
        /// characters). Sixteen is not one of the JJD digit counts in the earlier multi-branch
        /// check, so JJD codes of this length match only here.
        /// </summary>
        private ClaseDeliverDB CheckNumYodel(string trackingNumber) {
            Regex regex = new Regex(@"^JD[0-9]{16}$|^TD[0-9]{16}$|^JJD[0-9]{16}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverYodel());
        }


        private ClaseDeliverDB CheckNumYRC(string trackingNumber) {
            return null;
        }


        private ClaseDeliverDB CheckNumYTO(string trackingNumber) {
            Regex regex = new Regex(@"^YT[A-A][0-9]{12}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverYTO());
        }


        /// <summary>
        /// Exactly nine digits.
        /// </summary>
        private ClaseDeliverDB CheckNumYundaExpress(string trackingNumber) {
            Regex regex = new Regex(@"^[0-9]{9}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverYundaExpress());
        }


        /// <summary>
        /// YT and sixteen digits, 18 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumYunExpress(string trackingNumber) {
            Regex regex = new Regex(@"^YT[0-9]{16}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverYunExpress());
        }


        /// <summary>
        /// 1, sixteen letters or digits and a final letter, 18 characters.
        /// </summary>
        private ClaseDeliverDB CheckNumZeleris(string trackingNumber) {
            Regex regex = new Regex(@"^1([A-Z]|[0-9]){16}[A-Z]$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverZeleris());
        }


        /// <summary>
        /// Twenty digits not starting with 0034.
        /// </summary>
        private ClaseDeliverDB CheckNumZhiteng(string trackingNumber) {
            Regex regex = new Regex(@"^(?!0034)[0-9]{20}$");

            if (!regex.Match(trackingNumber).Success)
                return null;

            return new ClaseDeliverDB(new ClaseDeliverZhiteng());
        }
        #endregion


        /// <summary>
        /// This entry tracks nothing, so it has no current status and returns null; callers of this
        /// override must accept null.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual() {
            return null;
        }


        /// <summary>
        /// Always false, so this selection entry never counts as delivered.
        /// </summary>
        public override bool IsEntregado() {
            return false;
        }


        /// <summary>
        /// Returns a new, empty list on every call, so a caller can change it without affecting
        /// later calls.
        /// </summary>
        public List<ClaseLocation> GetLocations() {
            return new List<ClaseLocation>();
        }
    }
}
