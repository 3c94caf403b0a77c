/*
 * Serves the screen as an HTML UTF-8 response by building a new screen object per request and
 * calling OnInit, Process and Render in that order.
 */
using System.Web;
using System.Web.UI;

namespace Ixlelin.UserPanel {
	/// <summary>The start: web.config maps UID02120A.aspx here; each request runs the screen's action once.</summary>
	public class UID02120AHandler : IHttpHandler {
		/// <summary>
		/// False tells ASP.NET not to pool this handler between requests.
		/// </summary>
		public bool IsReusable {
			get { return false; }
		}

		public void ProcessRequest(HttpContext objHttpContext) {
			objHttpContext.Response.ContentType = "text/html";
			objHttpContext.Response.Charset = "utf-8";
			UID02120AUI _UID02120AUI = new UID02120AUI();
			_UID02120AUI.OnInit(objHttpContext);
			_UID02120AUI.Process();
			HtmlTextWriter objTextWriter = new HtmlTextWriter(objHttpContext.Response.Output);
			_UID02120AUI.Render(objTextWriter);
			// Pushes the markup still buffered in the writer into the response.
			objTextWriter.Flush();
		}
	}
}
