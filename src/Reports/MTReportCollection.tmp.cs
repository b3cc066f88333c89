namespace LORRIRIA.Reports { public class MTReportCollection { } }
