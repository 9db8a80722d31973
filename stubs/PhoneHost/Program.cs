// The start: runs the app on the phone stand-in, one command a line from standard input.
using System;
using PhoneHost;

var phone = new Phone();
try
{
    Console.Write(phone.Run(""));
    string line;
    while (!phone.Ended && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        Console.Write(phone.Run(line));
}
catch (Exception crash)
{
    Console.Write(phone.Output());
    Console.WriteLine("the app crashed: " + crash);
    return 1;
}
return 0;
