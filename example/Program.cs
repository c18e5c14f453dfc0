/*
 * Checks the session token given as the first argument, with an optional age limit in seconds as
 * the second, and prints the result.
 */
using System;
using PreSessionValidator;

namespace Example
{
    class Program
    {
        // usage: dotnet run --project example -- TOKEN [SECONDS]
        static void Main(string[] args)
        {
            Validator validator = new Validator();
            bool bValid = args.Length > 1
                ? validator.ValidateSession(args[0], int.Parse(args[1]))
                : validator.ValidateSession(args[0]);
            Console.WriteLine(bValid);
        }
    }
}
