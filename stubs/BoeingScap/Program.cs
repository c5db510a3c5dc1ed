// Stand-in for Boeing's STAS and LAND programs.
System.Console.WriteLine("stub");
