using System;

// Starts at the splash and plays the commands typed one a line; see README.md.
Host.Start();
Console.Write(Host.Report());
string line;
while ((line = Console.ReadLine()) != null)
{
    if (Console.IsInputRedirected) Console.WriteLine("> " + line);
    Console.Write(Host.Run(line));
}
