using System;
using ProjectApplicationClrInitializer;

// Plays the host's part: registers the file manager's refresh action, then calls it.
// Usage: dotnet run --project example -- STORAGE PATH...
public class Program
{
    public static void Main(string[] args)
    {
        ProjectApplicationAdapter.refreshFolders = () =>
        {
            Node root = new Node();
            // Index 0 is the storage root, so paths start at 1. With fewer than two arguments
            // nothing is added and args[0] is never read.
            for (int index = 1; index < args.Length; index++)
            {
                root.AddPath(args[index], args[0], "*.*");
            }
            Print(root, 0);
        };

        ProjectApplicationAdapter.refreshFolders();
    }

    static void Print(Node node, int depth)
    {
        foreach (Node child in node._nodes.Values)
        {
            Console.WriteLine("{0}{1} {2} {3}", new string(' ', depth * 2), child._path, child._isFolder ? "folder" : "file", child._fileFilter);
            Print(child, depth + 1);
        }
    }
}
