// [CalrenorAuthorize] and the sign-in scheme it names (written for the build): a request it guards needs a token that
// IAuthRepository accepts. The program registers the scheme with
// AddAuthentication(CalrenorAuthorizeAttribute.SchemeName).AddScheme<AuthenticationSchemeOptions, CalrenorAuthenticationHandler>(...).
using System.Security.Claims;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Solvorio.WebAuthentication.Repositories;

namespace Solvorio.WebAuthentication
{
    public class CalrenorAuthorizeAttribute : AuthorizeAttribute
    {
        public const string SchemeName = "Calrenor";

        public CalrenorAuthorizeAttribute()
        {
            AuthenticationSchemes = SchemeName;
        }
    }

    /// <summary>
    /// Reads the token from the Authorization header (as CalrenorRotateAccessTokenMiddleware hands it out, with or
    /// without "Bearer ") or, for SignalR's WebSocket and event-stream requests, from the access_token query value.
    /// IAuthRepository.AuthorizeByToken makes its user the current one of the request's repository; the identity's name
    /// is the token itself, which the hub and the messenger resolve to the user.
    /// </summary>
    public class CalrenorAuthenticationHandler : AuthenticationHandler<AuthenticationSchemeOptions>
    {
        public CalrenorAuthenticationHandler(IOptionsMonitor<AuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder)
            : base(options, logger, encoder)
        {
        }

        protected override async Task<AuthenticateResult> HandleAuthenticateAsync()
        {
            var token = Request.Headers.Authorization.ToString();
            if (token.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
                token = token.Substring(7);
            if (token == "")
                token = Request.Query["access_token"].ToString();
            if (token == "")
                return AuthenticateResult.NoResult();
            try
            {
                await Context.RequestServices.GetRequiredService<IAuthRepository>().AuthorizeByToken(token);
            }
            catch (UnauthorizedAccessException e)
            {
                return AuthenticateResult.Fail(e.Message);
            }
            var identity = new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, token) }, Scheme.Name);
            return AuthenticateResult.Success(new AuthenticationTicket(new ClaimsPrincipal(identity), Scheme.Name));
        }
    }
}
