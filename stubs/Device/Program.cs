// Stand-in for the phone, run from a terminal: starts the app and takes one command a line,
// printing the screen after each (see Phone for the commands).
using System;

namespace Device
{
    public static class Program
    {
        public static void Main()
        {
            var phone = new Phone();
            Console.WriteLine(phone.Start());
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                Console.WriteLine(phone.Run(line));
        }
    }
}
