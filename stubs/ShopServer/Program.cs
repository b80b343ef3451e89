// Starts the shop server's stand-in: dotnet run --project stubs/ShopServer -- --urls http://127.0.0.1:5080
ShopServer.Shop.Build(args).Run();
