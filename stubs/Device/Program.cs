// The phone run from a console: launches the app, then takes one command a line from standard input.
using System;

namespace Stubs.Device
{
    static class Program
    {
        static void Main()
        {
            using var phone = new Phone(PhoneHost.AppDataDirectory) { Echo = Console.WriteLine };
            phone.Launch();
            string command;
            while ((command = Console.ReadLine()) != null && command.Trim() != "quit")
                if (command.Trim().Length > 0) phone.Do(command);
        }
    }
}
