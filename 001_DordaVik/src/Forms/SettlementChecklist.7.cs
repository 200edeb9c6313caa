using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    public partial class SettlementChecklist : Form
    {
    }
}
