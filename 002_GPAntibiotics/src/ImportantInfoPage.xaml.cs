/*
 * Shows the guidance's aims, treatment principles, drug interaction notes and useful links as one
 * HTML page in the web view declared in the XAML. All the text is fixed in this constructor and no
 * data is read from DataController. The markup is built up in a local string in display order and
 * is wrapped in an HtmlWebViewSource only once it is complete, so the web view receives the
 * finished document in one assignment.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GPAntibiotics
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImportantInfoPage : ContentPage
    {
        public ImportantInfoPage()
        {
            // InitializeComponent creates the webView field from the XAML, so it must precede the
            // Source assignment at the end of the constructor.
            InitializeComponent();

            var source = new HtmlWebViewSource();
            // Uses the same viewport settings as the About page, fixing the scale and blocking
            // zoom; this style sets no font-size, so body text uses the web view's default size.
            var substring = @"<head><meta name='viewport' content='width=device-width, initial-scale=1.0, maximum-scale=1.0, minimum-scale=1.0, user-scalable=no'></head>"+
            "<style>" +
            "body { font-family: 'HelveticaNeue-Regular', 'Helvetica Neue Regular', 'Helvetica Neue', Helvetica, Arial, 'Lucida Grande', sans - serif;" +
                "font-weight: 300; color: #17468b;}" +
            "</style>"+
            "<body>";
                // The Aims section is a heading followed by two plain paragraphs.
                substring += "<h2>Aims</h2>";
                substring += "<p>To provide a simple, best guess approach to the most clinically effective and cost effective use of antimicrobials.</p>";
                substring += "<p>To minimise the emergence of bacterial resistance and healthcare associated infection.</p>";
                // The principles are an ordered list, so the browser numbers them by list item and
                // in append order; inserting or removing an item renumbers every later one.
                substring += "<h2>Principles of Treatment</h2>";
                substring += "<ol>";
                // Attribute values inside the markup use single quotes because the C# literal
                // itself is delimited by double quotes.
                substring += "<li>Guidance is based on best available evidence but may be modified by professional judgement.Where 'best guess' therapy fails or special circumstances exist, advice can be obtained via your local hospital microbiology department or from the Infectious Diseases Unit, Ward 5 c, Queen Elizabeth University Hospital (Tel: 0141 201 1100 page 15295). Prescribe an antibiotic only when there is likely to be a clear clinical benefit.</li>";
                substring += "<li>Consider no or delayed prescribing for acute self-limiting upper respiratory tract infection(sore throat, cough, cold, sinusitis, ear infection).</li>";
                substring += "<li>Do not treat asymptomatic bacteriuria except in pregnancy.</li>";
                // This one list item carries several separate principles, so it shows under a
                // single number.
                substring += "<li>Unless contraindicated consider NSAID plus fluid hydration as an alternative to antibiotics for uncomplicated lower urinary tract symptoms in pre-menopausal women.Limit prescribing over the telephone to exceptional cases.  (See urinary tract section for guidance on treatment in patients presenting with symptoms suggestive of infection). Use simple, narrow-spectrum, generic antibiotics whenever possible.The use of antibiotics such as co-amoxiclav, quinolones, clindamycin and cephalosporins should be avoided when there is an option to use alternative antibiotics. These agents increase the risk of healthcare associated infections, and the emergence of resistant bacteria.</li>";
                substring += "<li>Prolonged antibiotic therapy increases risk of adverse events.  Patients at higher risk of Clostridioides difficile infection (CDI) are those with previous CDI, age > 65years, previous antibiotic therapy in the past 3 months, those receiving proton pump inhibitors, contact with patients with CDI and recent hospital admission.</li>";
                substring += "<li>Avoid widespread use of topical antibiotics (especially those agents also available as systemic preparations).</li>";
                // The anchors in this item open external references from inside the web view's
                // document.
                substring += "<li>Antibiotics in pregnancy: Take specimens to inform treatment.Avoid tetracyclines, aminoglycosides, quinolones, high dose metronidazole(2g) unless benefit outweighs risk.Short term nitrofurantoin (at term, theoretical risk of neonatal haemolysis) is unlikely to cause problems to the foetus.Trimethoprim is contraindicated in pregnancy.If used off label it should be avoided where possible in first trimester or in those with poor dietary folate intake, or taking another folate antagonist e.g.antiepileptic.If used off label supplementation with folic acid 5mg until week 12 is required. (See<a href='http://www.toxbase.org/'> http://www.toxbase.org/</a>, <a href='http://www.medicinesinpregnancy.org/Medicine--pregnancy/Trimethoprim/'>bumps</a> and <a href='http://www.staffnet.ggc.scot.nhs.uk/Info%20Centre/PoliciesProcedures/GGCClinicalGuidelines/GGC%20Clinical%20Guidelines%20Electronic%20Resource%20Direct/Antibiotic%20Policy,%20Obstetric%20Patients.pdf'>NHSGGC Antibiotic Policy for Obstetric Patients</a>).</li>";
                // This item opens a nested unordered list that stays open across the following
                // appends; it is closed, together with this item and the outer ordered list, by
                // the closing tags appended after the last interaction entry. Any interaction
                // added between them must be a list item of its own.
                substring += "<li>Drug interactions(Consult <a href='https://bnf.nice.org.uk/'>BNF</a> for full information):<ul>";
                // Each interaction entry is a separate nested list item, so entries can be
                // reordered or added without touching the outer numbering.
                substring += "<li>Macrolides(e.g.clarithromycin) : Multiple potential drug interactions(e.g.statins) and risk of cardiac conduction problems(QT prolongation).  See medicines update for information on assessing and managing QT risk. <a href = 'http://www.ggcprescribing.org.uk/blog/mu-extra-qt-prolongation/'>http://www.ggcprescribing.org.uk/blog/mu-extra-qt-prolongation/</a>. Where possible consider alternative drug choice, and avoid concomitant use with other drugs known to prolong QT Consider alternative e.g. doxycycline</li>";
                substring += "<li>Quinolones can cause cardiac conduction problems(QT prolongation) plus rarely other disabling conditions(see <a href='https://www.gov.uk/drug-safety-update/fluoroquinolone-antibiotics-new-restrictions-and-precautions-for-use-due-to-very-rare-reports-of-disabling-and-potentially-long-lasting-or-irreversible-side-effects'> MHRA advice</a>). The simultaneous administration of quinolones and multivalent cation-containing drugs and mineral supplements(e.g.calcium, magnesium, aluminium, iron), phosphate binders(e.g.sevelamer or lanthanum carbonate), sucralfate or antacids, and highly buffered drugs containing magnesium, aluminium, or calcium reduces absorption.Quinolones should be administered either 1-2 hours before or at least 4 hours after these preparations, and should not be taken with dairy products(e.g.milk, yoghurt) or mineral-fortified fruit-juice(e.g.calcium-fortified orange juice).</li>";
                substring += "<li>Tetracyclines: Absorption of tetracyclines may be impaired by concurrent administration of antacids containing aluminium, calcium, magnesium or other drugs containing these cations; oral zinc, iron salts or bismuth preparations.Avoid within two hours before or after taking.In some cases e.g.iron it may be more practical to wihthold during treatment with tetracyclines. Doxycycline and lymecycline absorption is not modified by administration with meals and milk has little effect (although may be affected by oral nutritional supplements).</li>";
                // Short single-sentence entry; it still needs its own opening and closing item
                // tags to keep the nested list well formed.
                substring += "<li>Warfarin: INR may be altered by many antibiotics, particularly if a course is prolonged.</li>";
                substring += "<li>Oral contraceptive pill: Guidance from the UK Faculty of Sexual and Reproductive Health states that additional contraceptive precautions are NOT required during or after antibiotic courses unless the antibiotic is a liver enzymes inducer(such as rifampicin, rifabutin).  Note that some product / patient information may, however, still recommend additional precautions.Women should be advised of the importance of correct contraceptive practice during periods of illness. (<a href = 'https://www.fsrh.org/standards-and-guidance/documents/ceu-clinical-guidance-drug-interactions-with-hormonal/'>https://www.fsrh.org/standards-and-guidance/documents/ceu-clinical-guidance-drug-interactions-with-hormonal/</a>).</li>";
                // The closing tags must mirror the opening order: first the nested list, then its
                // parent item, then the outer ordered list. Dropping any one of them leaves the
                // sections below nested inside the list.
                substring += "</ul></li></ol>";
                // The links section sits outside the ordered list and uses one paragraph per link.
                substring += "<h2>Useful Links</h2>";
                substring += "<p>Greater Glasgow and Clyde Prescribing: <a href='http://www.ggcprescribing.org.uk/'>www.ggcprescribing.org.uk</a></p>";
                substring += "<p>Scottish Antimicrobial Prescribing Group: <a href='https://www.sapg.scot/'> www.sapg.scot /</a></p/>";
                substring += "<p>NHS Greater Glasgow and Clyde: <a href = 'http://www.nhsggc.org.uk/content/' > www.nhsggc.org.uk / content</a></p>";
                // Link text here is written out in readable form and does not have to match the
                // href it points to.
                substring += "<p> Antimicrobial Stewardship in Primary Care (ASPIC) collaboration''s TARGET Antibiotics toolkit: <a href='http://www.rcgp.org.uk/targetantibiotics/'>www.rcgp.org.uk/targetantibiotics/</a></p>";
                // The last fragment also closes the body, so any new content must be appended
                // before this fragment, not after it.
                substring += "<p>Medicines and Prescribing Support from NICE: <a href = 'http://www.nice.org.uk/mpc/'> www.nice.org.uk / mpc</a></p></body>";

            // The finished string is assigned in one step, after all the fragments have been
            // appended.
            source.Html = substring;
            // Setting Source hands the completed document to the web view for rendering.
            webView.Source = source;
        }
    }
}
