/*
 * Checks an X509 certificate by sending its raw bytes and the current UTC time to the certificate
 * service, then requiring a VALID status and a role list that contains the role set by the
 * subclass. A failure at either step throws ValidationException, with the status and error codes
 * or the roles found. Subclasses set the accepted role through the constructor.
 */
using SolralinAdapter.Core.Validation;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Requests;
using System.Security.Cryptography.X509Certificates;
using SolralinAdapter.Core.Exceptions;

namespace SolralinAdapter.TiCommunication.Validation;

public abstract class X509CertificateValidatorBase : IValidator<X509Certificate2, Task>
{
    private readonly string _allowedRole;
    private readonly ICertificateService _certificateService;

    protected X509CertificateValidatorBase(ICertificateService certificateService, string allowedRole)
    {
        _certificateService = certificateService;
        _allowedRole = allowedRole;
    }

    public virtual async Task Validate(X509Certificate2 certificate)
    {
        var request = new VerifyCertificateRequest(DateTime.UtcNow, certificate.RawData);
        var verifyCertificateResponse = await _certificateService.VerifyCertificate(request);

        // Any status other than VALID is rejected before roles are checked.
        if (verifyCertificateResponse.VerifyCertificateStatus != VerifyCertificateStatus.VALID)
        {
            throw new ValidationException($"Certificate is not valid. Status: {verifyCertificateResponse.VerifyCertificateStatus}, Connector ErrorCode(s): {string.Join(',', verifyCertificateResponse.ErrorCodes)}.");
        }

        // One exact string match anywhere in the returned role list is enough.
        var hasAllowedRole = verifyCertificateResponse.RoleList.Contains(_allowedRole);

        if (!hasAllowedRole)
        {
            throw new ValidationException($"No valid role for certificate issuer {certificate.IssuerName}. Roles: {string.Join(", ", verifyCertificateResponse.RoleList)}, valid role is: {_allowedRole}.");
        }
    }
}
