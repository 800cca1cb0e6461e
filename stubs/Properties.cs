// 代替部品の内部（mm 換算など）をプログラム本体とテストから使う
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PdfXpsDocMaker")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PdfXpsDocMaker.Tests")]
