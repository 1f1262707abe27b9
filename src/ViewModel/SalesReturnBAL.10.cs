using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MelvoBex.Models;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;

namespace MelvoBex.ViewModel
{
    public partial class SalesReturnBAL
    {
    }
}
