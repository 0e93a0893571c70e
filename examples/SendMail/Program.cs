using System;
using com.dranelio.mail.library;
using com.dranelio.mail.shared;

// Sends one mail job to a running distributor: SendMail.exe [tcp://localhost:12233/DistributorManager] [Broadcast]
public static class Program
{
    public static void Main(string[] args)
    {
        Uri distributor = new Uri(args.Length > 0 ? args[0] : string.Format(MailConstants.DistributorUrlFormat, "localhost", 12233, MailConstants.DistributorUri));
        // The second argument is parsed case-sensitively by enum name, and an unknown name throws
        // ArgumentException.
        SendOption[] options = args.Length > 1 ? new[] { (SendOption) Enum.Parse(typeof(SendOption), args[1]) } : new SendOption[0];

        MailMessage message = new MailMessage();
        message.From = new MailAddress("sender@example.org", "Sender");
        message.To.Add(new MailAddress("first@example.org", "First"));
        message.To.Add(new MailAddress("second@example.org"));
        message.Subject = "Hello from SendMail";
        message.BodyText = "Hello.";
        message.BodyHTML = "<p>Hello.</p>";
        message.Send(distributor, options);
        Console.WriteLine("Job handed to " + distributor);
    }
}
