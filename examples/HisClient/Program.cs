using System;
using System.IO;
using System.Threading;
using DordaVik;

namespace HisClient
{
    /// <summary>
    /// The HIS client's part and no more: creates InsuBusiness through IInsuBusiness on an STA
    /// thread, calls the entry point named on the command line with the JSON in the named file and
    /// prints the reply.  Usage: HisClient.exe Init input/Init.json
    /// </summary>
    public static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: HisClient <Init|GetPatientInfo|Register|FeeUpload|Settlement|AgentFun|Download|PlatformDirectConnect> <input.json>");
                return 2;
            }
            Console.WriteLine(Call(args[0], File.ReadAllText(args[1])));
            return 0;
        }

        /// <summary>Calls one entry point of the plug-in as the HIS client does.</summary>
        public static string Call(string entryPoint, string json)
        {
            string reply = null;
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    IInsuBusiness insu = new InsuBusiness();
                    reply = (string)typeof(IInsuBusiness).GetMethod(entryPoint).Invoke(insu, new object[] { json });
                }
                catch (Exception ex)
                {
                    error = ex.InnerException ?? ex;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null) throw error;
            return reply;
        }
    }
}
